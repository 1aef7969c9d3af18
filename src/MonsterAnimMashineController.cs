/*
 * Runs a monster's idle and reaction animations through the Animator integer anim_tag. It chooses
 * sounds by MonsterTag and plays them only while the object is reported visible. While idle (tag
 * 0) for over eight seconds, it steps tags 1, 2, 3 in a loop, starting from a random step. Any
 * other tag returns to 0 after one second. scared, happy and monsterDead set tags 4, 5 and 6. Once
 * tag 6 is set, Update and later monsterDead calls do nothing.
 */
using UnityEngine;

public class MonsterAnimMashineController : MonoBehaviour {

	private GameObject controller;
	private BubbleManager manager;
	
	private Animator monster_anim;
	private float idle1_time;
	private int tagNum;
	public int MonsterTag = 54;
	public AudioClip dead;
	public AudioClip provoke;
	public AudioClip laugh;
	public AudioClip LongDrop;
	public AudioClip LongImpatient;
	public AudioClip LongProud;
	public AudioClip LongProvoke;
	public AudioClip LongTongue;
	public AudioClip TigerDead;
	public AudioClip TigerTongue;
	private bool gameOver;

	private bool monsterVisible = false;
	
	
	void Start () {
		idle1_time = 0;
		// The integer form of Random.Range excludes the upper bound, so the cycle starts at 1, 2
		// or 3.
		tagNum = Random.Range(1,4);
		
		controller = GameObject.Find("Controller");
		manager = controller.GetComponent<BubbleManager>();
		monster_anim = GetComponent<Animator>();
	}
	

	// Update is called once per frame
	void Update () {
		if(monster_anim.GetInteger("anim_tag") == 6) { //when died
			return;
		}
		if(manager.iswinorlose || gameOver){
			return;
		}
		
		if(monster_anim.GetInteger("anim_tag") == 0){ //idle

			idle1_time += Time.deltaTime;
				
			if(idle1_time > 8){
				switch(tagNum){
					
					case 1:
					if(monsterVisible) {
						// MonsterTag picks the voice. 54 and 59 have their own clips for the
						// tongue and death sounds, and other values fall back to the Long clips.
						// This impatient step is silent for 54 and 59.
						if (MonsterTag != 54 && MonsterTag != 59) {
							Singleton<AudioManager>.Instance.PlaySound (LongImpatient);
						} 
					}
						monster_anim.SetInteger("anim_tag",1);
						tagNum ++; idle1_time = 0;  
						break;


					case 2:
					if(monsterVisible) {
						if (MonsterTag == 54) {
							Singleton<AudioManager>.Instance.PlaySound (provoke);
						} else if (MonsterTag == 59) {
							Singleton<AudioManager>.Instance.PlaySound (TigerTongue);
						} else {
							Singleton<AudioManager>.Instance.PlaySound (LongTongue);
						}
					}
						monster_anim.SetInteger("anim_tag",2);
						tagNum ++; idle1_time = 0;  
						break;
					case 3:
						monster_anim.SetInteger("anim_tag",3);
						tagNum = 1; idle1_time = 0;  
						break;
					default:
						idle1_time = 0;
						break;
				}
			}			
		}else{
			idle1_time +=Time.deltaTime; //reset anim_tag
			if(idle1_time > 1){
				monster_anim.SetInteger("anim_tag",0);
			}
		}
		
	}
	
	//External call
	public void scared() {
		monster_anim.SetInteger ("anim_tag", 4);
		idle1_time = 0;  
	}
	
	public void happy() {

		if(monsterVisible) {
			if (MonsterTag == 54) {
				Singleton<AudioManager>.Instance.PlaySound (laugh);
			} else if (MonsterTag == 60) {
				Singleton<AudioManager>.Instance.PlaySound (LongProud);
			}
		}

		monster_anim.SetInteger ("anim_tag", 5);
		idle1_time = 0;  
	}
	
	public void monsterDead() {
		if(monster_anim.GetInteger("anim_tag") == 6) { //when died
			return;
		}

		if(monsterVisible) {
			if (MonsterTag == 54) {
				Singleton<AudioManager>.Instance.PlaySound (dead);
			} else if (MonsterTag == 59) {
				Singleton<AudioManager>.Instance.PlaySound (TigerDead);
			} else {
				Singleton<AudioManager>.Instance.PlaySound (LongDrop);
			}
		}
		monster_anim.SetInteger("anim_tag",6); //monster dead animation
	}

	void OnBecameVisible() {
		monsterVisible = true;
	}

	void OnBecameInvisible() {
		monsterVisible = false;
	}
}
