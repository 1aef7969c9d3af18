using UnityEngine;

/// <summary>
/// Sits on "mirrorcamera", beside "mirror": renders the main camera's view reflected in the mirror's
/// plane into a texture that the mirror shows. The mirror asks for it each time it is drawn.
/// </summary>
public class MirrorCameraScript : MonoBehaviour {
	const int TextureSize = 256;

	Transform mirror;
	Camera mirrorCamera;
	bool isRendering;

	void Start () {
		mirror = transform.parent.Find("mirror");
		mirrorCamera = GetComponent<Camera>();
		// Renders only when the mirror asks.
		mirrorCamera.enabled = false;
		mirrorCamera.targetTexture = new RenderTexture(TextureSize, TextureSize, 16);
		mirror.GetComponent<Renderer>().material.mainTexture = mirrorCamera.targetTexture;
	}

	public void RenderMirror () {
		// The mirror camera's own render draws the mirror again; that nested request is skipped.
		if (isRendering) return;
		isRendering = true;
		Transform eye = Camera.main.transform;
		Vector3 normal = mirror.forward;
		transform.position = mirror.position + Reflect(eye.position - mirror.position, normal);
		transform.rotation = Quaternion.LookRotation(Reflect(eye.forward, normal), Reflect(eye.up, normal));
		mirrorCamera.Render();
		isRendering = false;
	}

	static Vector3 Reflect (Vector3 v, Vector3 normal) {
		return v - 2f * Vector3.Dot(v, normal) * normal;
	}
}
