using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A container holding all attached source sprites and their generated sprites. Renamed because of possible conflict with other similarly named scripts in Unity.
/// </summary>
public class SpAtlas : ScriptableObject {
    /// <summary>
    /// Whether this atlas automatically updated, a very convenient feature.
    /// </summary>
    public bool AutoUpdate;
    /// <summary>
    /// Whether this atlas packs all sprites into a square texture.
    /// </summary>
    public bool ForceSquare;
    /// <summary>
    /// The identifier/name of this atlas. Only used in the editor, has no affect in game and may be changed without consequences.
    /// </summary>
    public string Identifier;
    /// <summary>
    /// The un-trimmed width of the sprite.
    /// </summary>
    public int Width;
    /// <summary>
    /// The un-trimmed height of the sprite.
    /// </summary>
    public int Height;
    /// <summary>
    /// The default pad style used when adding a new source to the atlas.
    /// </summary>
    public SpPadStyle DefaultPadStyle;
    /// <summary>
    /// The texture of all sources packed into a whole.
    /// </summary>
    public Texture2D Texture;
    /// <summary>
    /// Whether this atlas is dirty and should update soon (only used if auto update is active).
    /// </summary>
    public bool Dirty = true;
    /// <summary>
    /// The default trim used with a new source, generally trim should be on.
    /// </summary>
    public bool DefaultTrim = true;
    /// <summary>
    /// The default pad size (for padding purposes), a value of 1 works normally.
    /// </summary>
    public int DefaultPadSize = 1;
    /// <summary>
    /// A list of all source textures.
    /// </summary>
    public List<SpSource> Sources = new List<SpSource>();
    /// <summary>
    /// A list of all generated sprites.
    /// </summary>
    public List<Sprite> Sprites = new List<Sprite>();
}
