using UnityEngine;

/// <summary>
/// A list of reactions set in the inspector. The furniture collections hold a ReplacFurnitureReaction
/// first, which UIUpgrade and PlayerChangeSet read.
/// </summary>
public class ReactionCollection : MonoBehaviour
{
	public Reaction[] reactions = new Reaction[0];
}
