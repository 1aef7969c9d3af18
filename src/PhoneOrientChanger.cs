using UnityEngine;

public class PhoneOrientChanger : MonoBehaviour 
{
	public ScreenOrientation _OrientationSaved;
	public ScreenOrientation _OrientationTarget = ScreenOrientation.LandscapeLeft;


	
	void Awake () 
	{	
		// Saved before switching so OnDestroy restores the orientation used before play.
		_OrientationSaved = Screen.orientation;
		Screen.orientation = _OrientationTarget;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnDestroy()
	{
		//Return back phone to old mode
		Screen.orientation = _OrientationSaved;
	}
}
