using System;
using UnityEngine;

/// <summary>
/// A furniture or dress item that is a prefab (a hat, glasses or a piece of furniture).
/// </summary>
[Serializable]
public class FurnitureGameObjectData : FurnitureData
{
    public GameObject furniture_gameobj;
}
