/*
 * Captures the main camera into a texture, pauses the game and shows a preview panel, then either
 * writes the image to disk, shares it or discards it. CaptureRenderTexture must run first, because
 * it fills tempPath, tempBytes and tempTexture and finds the RepeatStateMachine that the other
 * handlers resume. SaveScreenShot and CloseScreenShot set timeScale back to 1, set the state
 * machine to Idle and restore the upgrade panel. The file name is built from inspector options
 * such as camera name, date and resolution.
 */
using DeadMosquito.AndroidGoodies;
using UnityEngine;

public class ScreenShotControl : MonoBehaviour {	
	/// <summary>
	/// captureMethod is read only by getResolution, where it chooses which multiplier appears in
	/// the file name.
	/// </summary>
	public enum CaptureMethod {CaptureScreenshot, RenderTexture, Cutout}
	public enum FileType {PNG, JPG }
	
	public FileType fileType = FileType.PNG;
	public CaptureMethod captureMethod = CaptureMethod.CaptureScreenshot;

	/// <summary>
	/// Scales the capture size: a 1080x1920 camera with 0.5 gives a 540x960 texture.
	/// </summary>
	public float renderSizeMultiplier = 1f;
	public Camera CurrentCamera;
	
	public int captureSizeMultiplier = 1;
	
	public string customName = string.Empty;
	public string customDirectory = string.Empty;
	
	public bool applicationPath = true;
	
	public bool includeCamName = true;
	public bool includeDate = true;
	public bool includeResolution = true;

	/// <summary>
	/// Filled by the capture and read afterward by the save, share and close handlers.
	/// </summary>
	byte[] tempBytes;
	string tempPath;
	Texture2D tempTexture;
	Texture2D previewTexture;

	public GameObject ScreenShotPanel;
	public GameObject UpGradePanel;
	public UITexture TextureShot;

	PlayerAniController PlayerSet;
	RepeatStateMachine repeat;
	[HideInInspector]
	public bool IsTakeShot = false;
	public AudioSource AudioShot;

	public void CaptureRenderTexture()
	{
		// Returns early without capturing when PlayerPrefsKey.IsMouseOverUGUI is set.
		if(PlayerPrefsKey.IsMouseOverUGUI)
			return;
		
		CurrentCamera = Camera.main;
		repeat = FindObjectOfType<RepeatStateMachine> ();
		if (repeat != null)
			repeat.currentState = RepeatStateMachine.AnimalsStates.Stop;
		
		AudioShot.Play();
		if (UpGradePanel) {
			UpGradePanel.SetActive (false);
		}
		IsTakeShot = true;
		// timeScale 0 freezes scaled-time updates while the preview is shown; the save, share and
		// close handlers set it back to 1.
		Time.timeScale = 0;
	
		// The directory comes from checkSaveDirectory, which creates it if needed; getFileName
		// ignores its camID argument.
		string directoryPath = checkSaveDirectory();
		string fileName = directoryPath + getFileName(0);

		int finalRenderWidth =  (int)(CurrentCamera.pixelWidth * renderSizeMultiplier);
		int finalRenderHeight = (int)(CurrentCamera.pixelHeight * renderSizeMultiplier);

		RenderTexture renderTexture = new RenderTexture(finalRenderWidth,finalRenderHeight,24);
		CurrentCamera.targetTexture = renderTexture;

		Texture2D tempTexture;

		// If the texture cannot be created at full size, a 240x400 texture is used, and ReadPixels
		// then copies only that corner of the larger RenderTexture.
		try{
			tempTexture = new Texture2D(finalRenderWidth, finalRenderHeight, TextureFormat.RGB24, false);
		}catch{
			
			finalRenderWidth = 240;
			finalRenderHeight = 400;
			
			tempTexture = new Texture2D(finalRenderWidth, finalRenderHeight, TextureFormat.RGB24, false);
		}
		
		CurrentCamera.Render ();
		
		// ReadPixels reads from RenderTexture.active, so it is set after Render and cleared
		// afterward along with the camera target, which returns the camera to the screen.
		RenderTexture.active = renderTexture;
		tempTexture.ReadPixels(new Rect(0, 0, finalRenderWidth, finalRenderHeight), 0, 0);
		
		CurrentCamera.targetTexture = null;
		RenderTexture.active = null;
		
		Object.DestroyImmediate(renderTexture);
		
		tempPath = fileName;		
		tempBytes = tempTexture.EncodeToPNG();

		// The preview is a separate texture decoded from the PNG bytes; the old preview is
		// destroyed first so that repeated captures do not pile up textures.
		Texture2D tempTextures = new Texture2D (finalRenderWidth, finalRenderHeight);
		tempTextures.LoadImage (tempBytes);
		if (previewTexture != null)
			Destroy (previewTexture);
		previewTexture = tempTextures;
		TextureShot.mainTexture = tempTextures;
		ScreenShotPanel.SetActive (true);
		// The local tempTexture hides the field of the same name; here the field takes the new
		// capture, after the previous one is destroyed, for ShareTexture to use.
		if (this.tempTexture != null)
			Destroy (this.tempTexture);
		this.tempTexture = tempTexture;
		IsTakeShot = false;
	}

	public void SaveScreenShot()
	{
		if (repeat != null)
			repeat.currentState = RepeatStateMachine.AnimalsStates.Idle;
		
		Time.timeScale = 1;
		if (PlayerSet == null) {
			PlayerSet = FindObjectOfType<PlayerAniController> ();
		}
		System.IO.File.WriteAllBytes(tempPath,tempBytes);

		ScreenShotPanel.SetActive (false);
		if (UpGradePanel) {
			UpGradePanel.SetActive (true);
		}
	}

	public void ShareTexture()
	{
		Time.timeScale = 1;
		// Shares the field texture from the last capture; unlike save and close, it leaves the
		// panel open and the state machine stopped.
		AGShare.ShareTextWithImage("Share to Friends", "I find a cool Talking Game, the link is market://details?id=" + Application.identifier + " . Wish play with you.Come join me! "  , tempTexture,true,"Share via...");
	}

	public void CloseScreenShot()
	{
		if (repeat != null)
			repeat.currentState = RepeatStateMachine.AnimalsStates.Idle;
		
		Time.timeScale = 1;
		if (PlayerSet == null) {
			PlayerSet = FindObjectOfType<PlayerAniController> ();
		}
		// Only the encoded bytes are dropped; the captured texture stays in the field until the
		// next capture replaces it.
		tempBytes = null;

		ScreenShotPanel.SetActive (false);
		if (UpGradePanel) {
			UpGradePanel.SetActive (true);
		}
	}

	string checkSaveDirectory(){
		string saveDirectory = ScreenShotPath.persistentDataPath;
		if(!System.IO.Directory.Exists(saveDirectory)) System.IO.Directory.CreateDirectory(saveDirectory);
		return saveDirectory;
	}
	
	/// <summary>
	/// Builds a directory under persistent data or the working directory from customDirectory, with
	/// "Screenshots" as the default.
	/// </summary>
	public string getSaveDirectory(){
		string fileDirectory =  customDirectory != string.Empty ? customDirectory : "Screenshots";
		if(applicationPath) return Application.persistentDataPath + "/" + fileDirectory + "/";
		return System.IO.Directory.GetCurrentDirectory() + "/" + fileDirectory + "/";
	}
	
	public string getFileName(int camID){
		string fileName = string.Empty;
		
		if(customName != string.Empty) fileName += customName;
		else
		{
			string dataPath = Application.dataPath;
			// "/"[0] is the char '/', and the second-to-last segment is taken: "/x/MyGame/Assets"
			// gives "MyGame".
			string[] splitPath = dataPath.Split("/"[0]);
			fileName += splitPath[splitPath.Length - 2];
		}

		if(includeCamName){
			fileName += "_";
			if(CurrentCamera == null){
				fileName += "CameraName";
			}else{
				fileName += CurrentCamera.name;
			}
		}
		
		if(includeDate){
			fileName += "_";
			// Example: "2024-03-05-14-30-00" style, with hyphens so the name has no colons.
			fileName += System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
		}
		
		if(includeResolution){
			fileName += "_";
			fileName += getResolution();
		}
		
		if (fileType == FileType.JPG) {
			fileName += ".jpg";
		} else if (fileType == FileType.PNG) {
			fileName += ".png";
		}
		
		return fileName;
	}

	public string getResolution(){
		if(CurrentCamera == null){
			return "-x-";
		}else{
			
			if(captureMethod == CaptureMethod.RenderTexture){
				return (int)(CurrentCamera.pixelWidth * renderSizeMultiplier) + "x" + (int)(CurrentCamera.pixelHeight * renderSizeMultiplier);
			}
			
			// With captureSizeMultiplier 1, a 1080x1920 camera gives "1080x1920".
			return (CurrentCamera.pixelWidth * captureSizeMultiplier) + "x" + (CurrentCamera.pixelHeight * captureSizeMultiplier);
		}
	}
}
