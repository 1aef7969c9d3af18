/// <summary>
/// The edge filling method used when padding a source sprite in an SpAtlas (no style is named in the game).
/// </summary>
public enum SpPadStyle {
}
