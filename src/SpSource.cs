using System;
using UnityEngine;

/// <summary>
/// A sprite that acts as input for a generated atlas and contains all the sprite's information, ready for automatic use.
/// </summary>
[Serializable]
public class SpSource {
    /// <summary>
    /// The identifier/name given to this sprite/texture.
    /// </summary>
    public string Identifier;
    /// <summary>
    /// Whether this sprite is trimmed when packed into the atlas.
    /// </summary>
    public bool Trim;
    /// <summary>
    /// The amount of padding allocated around this sprite when in the atlas.
    /// </summary>
    public int PadSize;
    /// <summary>
    /// The edge filling method used when padding (to prevent seams).
    /// </summary>
    public SpPadStyle PadStyle;
    /// <summary>
    /// The current status of this attached sprite.
    /// </summary>
    public SpFlag Flag = SpFlag.JustCreated;
    /// <summary>
    /// Whether this atlas has been altered and if it should update soon (only used if auto update is active).
    /// </summary>
    public bool Dirty = true;
    /// <summary>
    /// Whether a nonstandard/custom pivot is attached to this sprite.
    /// </summary>
    public bool UseCustomPivot;
    /// <summary>
    /// This sprite's custom pivot (used if UseCustomPivot is true).
    /// </summary>
    public Vector2 CustomPivot = new Vector2(0.5f, 0.5f);
    /// <summary>
    /// Whether this sprite has a custom sprite border.
    /// </summary>
    public bool UseCustomBorder;
    /// <summary>
    /// This sprite's custom border (used if UseCustomBorder is true).
    /// </summary>
    public Vector4 CustomBorder;
}
