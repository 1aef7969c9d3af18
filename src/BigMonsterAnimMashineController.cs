/*
 * Drives a monster's Animator through the integer parameter anim_tag, reading progress from the
 * BubbleManager on the Controller object. When Target_current_number reaches Target_quantity it
 * plays the dead clip, sets tag 6 and latches gameOver, after which Update returns early. While
 * the monster is idle (tag 0) for over eight seconds, it steps through tags 1, 2 and 3 in a loop.
 * Any other tag is set back to 0 after one second. scared and happy set tags 4 and 5 and restart
 * that timer.
 */
using UnityEngine;

public class BigMonsterAnimMashineController : MonoBehaviour {

	private GameObject controller;
	private BubbleManager manager;
	
	private Animator monster_anim;
	private float idle1_time;
	private int tagNum;

	public AudioClip dead;
	public AudioClip provoke;
	public AudioClip laugh;
	private bool gameOver;
	
	
	void Start () {
		idle1_time = 0;
		tagNum = 1;
		
		controller = GameObject.Find("Controller");
		manager = controller.GetComponent<BubbleManager>();
		monster_anim = GetComponent<Animator>();
	}
	

	// Update is called once per frame
	void Update () {
		// The gameOver test keeps the dead sound and tag from being applied again on every later
		// frame.
		if(manager.Target_current_number == manager.Target_quantity  && gameOver == false){
			Singleton<AudioManager>.Instance.PlaySound(dead);
			monster_anim.SetInteger("anim_tag",6); //monster dead animation
			gameOver=true;
			//gameOver
		}
		if(manager.iswinorlose || gameOver ){
			return;
		}
		
		if(monster_anim.GetInteger("anim_tag") == 0){ //idle

			idle1_time += Time.deltaTime;
				
			if(idle1_time > 8){
				switch(tagNum){
					
					case 1:
						monster_anim.SetInteger("anim_tag",1);
						tagNum ++; idle1_time = 0;  
						break;
					case 2:
						Singleton<AudioManager>.Instance.PlaySound(provoke);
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
				idle1_time = 0;  
			}
		}
		
	}
	
	//External call
	public void scared(){
		monster_anim.SetInteger("anim_tag",4);
		idle1_time = 0;  
	}
	
	public void happy(){
		Singleton<AudioManager>.Instance.PlaySound(laugh);
		idle1_time = 0;  
		monster_anim.SetInteger("anim_tag",5);
	}
	
}
