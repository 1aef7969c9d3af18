/*
 * Each frame, in edit mode and play mode, puts the direct children with known button names at
 * fixed local heights. ButtonAction1 and ButtonAction4 go to 20, ButtonAction2 and ButtonAction5
 * to -60, and ButtonAction3 and ButtonRate to -140. X and Z are kept as they are.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TestButtonPos : MonoBehaviour {

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Only direct children are visited; grandchildren and children with other names are left
		// untouched.
		foreach (Transform child in transform)
		{
			switch (child.name)
			{
				case "ButtonAction1":
					child.localPosition = new Vector3(child.localPosition.x, 20, child.localPosition.z);
					break;
				case "ButtonAction2":
					child.localPosition = new Vector3(child.localPosition.x, -60, child.localPosition.z);
					break;
				case "ButtonAction3":
					child.localPosition = new Vector3(child.localPosition.x, -140, child.localPosition.z);
					break;
				case "ButtonAction4":
					child.localPosition = new Vector3(child.localPosition.x, 20, child.localPosition.z);
					break;
				case "ButtonAction5":
					child.localPosition = new Vector3(child.localPosition.x, -60, child.localPosition.z);
					break;
				case "ButtonRate":
					child.localPosition = new Vector3(child.localPosition.x, -140, child.localPosition.z);
					break;
			}
		}
	}
}
