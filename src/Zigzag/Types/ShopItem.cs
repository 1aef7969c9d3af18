using UnityEngine;

namespace Zigzag.Types{

	/// <summary>
	/// Shop item info
	/// </summary>
	[System.Serializable]
	public class ShopItem: System.Object{
		//Item Button UI element
		public Transform itemButton = null;
		//Lock state: 0 - locked, 1- unlocked
		public int lockState = 0;
		//How much it will cost to unlock this shop item
		public int costToUnlock = 10000;
		//Player Prefs name for this item
		public string playerPrefsName = "Van1Unlock";
	}
}
