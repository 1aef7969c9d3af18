/// <summary>
/// A collection of reactions for the furniture and dress items (hats, glasses, skins, eyes);
/// its first reaction is a ReplacFurnitureReaction.
/// </summary>
public class ReactionCollection : PLayerReactionCollection
{
}
