using System;
using UnityEngine;

/// <summary>
/// A furniture or dress item that is a material (a skin or an eye).
/// </summary>
[Serializable]
public class FurnitureMetialData : FurnitureData
{
    public Material furniture_material;
}
