/// <summary>
/// The status of a source sprite attached to an SpAtlas.
/// </summary>
public enum SpFlag {
    /// <summary>
    /// Attached and not packed yet.
    /// </summary>
    JustCreated
}
