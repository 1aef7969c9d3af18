/*
 * Stores a skinned mesh renderer and weights, each kept within 0–100.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditDragoBlendShapes : MonoBehaviour {

    public SkinnedMeshRenderer BlendShapes;
    [Range(0,100)]
    public float[] blendShapes; 
}
