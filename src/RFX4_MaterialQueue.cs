/*
 * Writes render queue values onto the renderer's shared materials at Start. In the editor it also
 * does this every frame and on validation. queue goes to the main material, then queues[i]
 * overrides material i for as many entries as both arrays share.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class RFX4_MaterialQueue : MonoBehaviour
{
	[Tooltip("Background=1000, Geometry=2000, AlphaTest=2450, Transparent=3000, Overlay=4000")]
	public int queue = 2000;
	public int[] queues;

	void Start()
	{
		var rend = GetComponent<Renderer>();
		// Returns when queues is null, so queue alone is not applied in that case.
		if (!rend || !rend.sharedMaterial || queues == null) return;

		rend.sharedMaterial.renderQueue = queue;
		for (int i = 0; i < queues.Length && i < rend.sharedMaterials.Length; i++)
		{
			rend.sharedMaterials[i].renderQueue = queues[i];
		}
	}

	void OnValidate()
	{
		Start();
	}

	void Update()
	{
		if (Application.isPlaying) return;
		Start();
	}
}
