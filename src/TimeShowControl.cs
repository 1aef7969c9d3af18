/*
 * Drives the time-mode counter: a number label and up to eight segment sprites that scale in or
 * out as the number changes. When CommonDataBubble.time_model_show is raised, Update resets the
 * sprites and counts the label up from 0 to current_target_quliity, one step per 0.03 s. After
 * that it shows the target minus current_game_time, floored at 0. A separate coroutine nudges each
 * sprite outward every 6 s.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using MadLevelManager;
public class TimeShowControl : MonoBehaviour
{
	public UILabel text_num;
	public UISprite[] image_list;
	private int current_ban_num = 0;
	private int last_ban_num = 0;
	private int current_num = 0;
	private int last_num = 0;
	private bool time_start = false;
	private bool time_counting_down = false;
	private float time = 0f;
	private Vector3 SetPoint ;
	private Vector3 setVec;
	public Vector3[] setImagePosition;
	// Use this for initialization
	void Start()
	{
		StartCoroutine(BanAnimation());
	}

	// Update is called once per frame
	void Update()
	{
		// The flag is consumed here, so the reset runs once per raise. DOKill stops running tweens
		// before positions are restored, and setImagePosition needs at least as many entries as
		// image_list.
		if (CommonDataBubble.time_model_show) 
		{
			current_num = 0;
			CommonDataBubble.time_model_show = false;
			time_start = true;
			time_counting_down = false;
			for(int i =0;i<image_list.Length;i++)
			{
				image_list [i].transform.DOKill ();
				image_list [i].transform.localPosition = setImagePosition [i];
			}
		}
		if (time_start) {
			time += Time.deltaTime;
			// One step per 0.03 s, so a target of 60 takes about 1.8 s to fill.
			if (time >= 0.03f) {
				time = 0;
				current_num += 1;
				if (current_num == CommonDataBubble.current_target_quliity) {
					time_start = false;
					time_counting_down = true;
				}
			}
		}
		if (time_counting_down) {
			current_num = CommonDataBubble.current_target_quliity - CommonDataBubble.current_game_time ;
			if (current_num <= 0) {
				current_num = 0;
			}
		}
		if (last_num != current_num) {
			last_num = current_num;
			text_num.text = current_num.ToString ();
			// current_num is an int assigned from the target minus the game time, so the division
			// by 8 is integer. A target of 60 gives 7 per segment: 30 falls in 28..35, giving 5
			// segments, and 60 passes every band, giving 8.
			float num = CommonDataBubble.current_target_quliity / 8;
			for (int i = 0; i < 8; i++) {
				if (current_num <= 0) {
					current_ban_num = 0;
				} else if (current_num > i * num && current_num <= (i + 1) * num) {
					current_ban_num = i + 1;
					break;
				} else {
					current_ban_num = 8;
				}
			}
			// Segments below current_ban_num scale up to full size and the rest shrink to zero.
			if (last_ban_num != current_ban_num) {
				changeBanVisible (last_ban_num - current_ban_num);
				last_ban_num = current_ban_num;
			}
		}
	}

	/// <summary>
	/// Every 6 s, starts ImageAnimation on every sprite; each one waits 0.2 s times its index.
	/// </summary>
	IEnumerator BanAnimation(){
		while(true){
			yield return new WaitForSeconds(6f);
			for(int i = 0;i<image_list.Length;i++){
				StartCoroutine(ImageAnimation(image_list[i].gameObject,i));
			}
		}
	}
	/// <summary>
	/// Moves the sprite 0.01 world units along its direction over 0.4 s and back after 0.42 s, with
	/// z set to 0. The comments give tag 0 as up-left and tag 4 as down-right, and tags above 7 get
	/// no offset.
	/// </summary>
	IEnumerator ImageAnimation(GameObject obj,int tag){
		yield return new WaitForSeconds(0.2f*tag);
		Vector3 pos = obj.transform.position;
		float MoveX = 0.0f;
		float MoveY = 0.0f;
		if (tag == 0) {  //左上
			MoveX = -0.01f;
			MoveY = 0.01f;
		} else if (tag == 1) { //左
			MoveX = -0.01f;
			MoveY = 0.0f;
			
		}else if (tag == 2) {
			MoveX = -0.01f;
			MoveY = 0.0f;

		}else if (tag == 3) {
			MoveX = -0.01f;
			MoveY = -0.01f;

		} else if (tag == 4) { //右下
			MoveX = 0.01f;
			MoveY = -0.01f;

		}else if (tag == 5) { //右
			MoveX = 0.01f;
			MoveY = 0f;

		}else if (tag == 6) {
			MoveX = 0.01f;
			MoveY = 0f;

		}else if (tag == 7) {
			MoveX = 0.01f;
			MoveY = 0.01f;

		}
		obj.transform.DOMove(new Vector3(pos.x+MoveX, pos.y+MoveY,0), 0.4f).SetEase(Ease.InSine);
		obj.transform.DOMove(new Vector3(pos.x, pos.y,0), 0.4f).SetEase(Ease.OutSine).SetDelay(0.42f);

	}

	private void changeBanVisible(int change_num)
	{ 
		for (int i = 0; i < image_list.Length; i++) {
			if (i < current_ban_num) {
				image_list [i].gameObject.SetActive (true);
				image_list [i].gameObject.transform.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutBack);
			} else {
				image_list [i].gameObject.transform.DOScale (Vector3.zero, 0.4f).SetEase (Ease.OutBack);
			} 
	    }
	}
}
