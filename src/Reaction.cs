using UnityEngine;

/// <summary>
/// Base of the reactions a ReactionCollection holds (the furniture and dress reactions).
/// </summary>
public abstract class Reaction : ScriptableObject
{
}
