using Zigzag.Types;
using UnityEngine;

namespace Zigzag{

	/// <summary>
	/// Level Elements - Breakable block with functions
	/// </summary>
	public class ZIRBlock : MonoBehaviour {

		//Functions that you want to call, when player touch it
		public TouchFunction[] touchFunctions;
		//How many time you want to touch this item before it got removed
		//If its 0 then this item is not removeable
		public int removeAfterTouches = 0;
		//internal variable, to cache if this item is removeable
		internal bool isRemovable = false;
		//Bounce Animation clip, if available
		public AnimationClip hitAnimation;
		//Sound effect source for player touching this item
		public AudioClip soundHit;
		//Feedback effect, e.g. destroy effect, when player touch this item. 
		public Transform deathEffect = null;
		//Tag name of the player
		public string touchTargetTag = "Player";
		//Sound source game object
		public string soundSourceTag = "GameController";
		
		// Use this for initialization
		void Start () {
			//If there is number in removeAfterTouches, then set the isRemovable to true
			if (removeAfterTouches > 0) {
				// isRemovable is decided only here. A block starting at 0 or fewer touches is
				// never removed, even if removeAfterTouches changes later.
				isRemovable = true;
			}
		}
		
		//When player touch it
		void OnTriggerEnter (Collider other) {
			//If player touch it
			if(other.tag == touchTargetTag){
				//Loop through all the element in the touch function array
				for(int i=0; i<touchFunctions.Length;i++){
					//Send message for this function
					if(touchFunctions[i].targetTag != string.Empty &&
					   touchFunctions[i].functionName != string.Empty){
						// Each touch sends every entry in array order to the first object with
						// targetTag. If no object has that tag, FindGameObjectWithTag returns null
						// and this throws. SendMessage logs an error when no component has that
						// method.
						GameObject.FindGameObjectWithTag(touchFunctions[i].targetTag).SendMessage(touchFunctions[i].functionName,
						                                                                                 touchFunctions[i].functionParameter);
					}
				}
				//If this block has animation and animation clip
				if (GetComponent<Animation>() && hitAnimation) {
					//Stop all animation
					GetComponent<Animation>().Stop ();
					//Play the hit animation
					GetComponent<Animation>().Play (hitAnimation.name);
				}
				//If self is removeable
				if(isRemovable){
					//Decrease the number of remove after touch by 1
					removeAfterTouches--;
					//If Number of remove after touch is 0
					if(removeAfterTouches <= 0){
						//If there is a death effect then instantiate the death effect
						if(deathEffect){
							// The effect appears half a unit above the block. Destroy waits until
							// the end of the frame, so the hit sound below still plays on this
							// last touch.
							Instantiate(deathEffect,transform.position + new Vector3(0,0.5f,0),Quaternion.identity);
						}
						//Destroy this object
						Destroy(gameObject);
					}
				}
				//If there is a sound effect when player hit this item
				if(soundSourceTag != string.Empty && soundHit){
					//Play the sound effect
					GameObject.FindGameObjectWithTag(soundSourceTag).GetComponent<AudioSource>().PlayOneShot(soundHit);
				}
			}
		}
	}

}
