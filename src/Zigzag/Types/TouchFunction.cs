using UnityEngine;

namespace Zigzag.Types{

	/// <summary>
	/// Touch function info.
	/// </summary>
	[System.Serializable]
	public class TouchFunction{
		//Function name, that this block call when player touch
		public string functionName = "ChangeScore";
		//Name of the message target
		public string targetTag = "GameController";
		//What data we want to send from player touching this block
		public float functionParameter = 100;
	}
}
