/*
 * Plays one-shot UI sounds through one AudioSource; Instance is assigned in Awake, so the last one
 * to wake replaces it.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {
	
	public AudioSource AudioSet;
	public AudioClip BuyFood;
	public AudioClip ClickButton;

	public static SoundsManager Instance;

	void Awake(){
		Instance = this;
	}

	public void BuyFoodClick(){
		AudioSet.PlayOneShot (BuyFood);
	}

	public void ButtonClick(){
		AudioSet.PlayOneShot (ClickButton);
	}
}
