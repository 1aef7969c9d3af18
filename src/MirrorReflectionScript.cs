using UnityEngine;

public class MirrorReflectionScript : MonoBehaviour {	// This script required mirror object with 2 child objects: "mirror" and "mirrorcamera"
	// "mirrorcamera" object must have camera attached (and this script)
	MirrorCameraScript childScript;	// MirrorCameraScript of "mirrorcamera"

	void Start () {
		// Searches the parent's whole hierarchy, so the camera script must sit on a sibling or
		// below one.
		childScript = gameObject.transform.parent.gameObject.GetComponentInChildren<MirrorCameraScript>();	// Ugly code that finds MirrorCameraScript of "mirrorcamera"
		if(childScript == null) Debug.LogError("Child script (MirrorCameraScript) should be in sibling object");
	}

	
	/// <summary>
	/// Runs for each camera about to draw this object, so the mirror view refreshes only while
	/// visible.
	/// </summary>
	void OnWillRenderObject(){
		childScript.RenderMirror();
	}
}
