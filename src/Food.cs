using UnityEngine;

/// <summary>
/// A kitchen food; ProductFood keeps a field of this type.
/// </summary>
public class Food : MonoBehaviour
{
}
