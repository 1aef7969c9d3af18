using UnityEngine;

namespace Zigzag.Types{

	/// <summary>
	/// Item drop info.
	/// </summary>
	[System.Serializable]
	public class ItemDrop{
		//Item PRefab
		public Transform droppedObject = null;
		/// <summary>
		/// Serializable data holder, so Unity shows and saves these fields in the Inspector.
		/// </summary>
		public int dropChance = 1;
	}
}
