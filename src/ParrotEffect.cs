/*
 * Controls a tornado effect on the platform child CrackedGround next to the player, unlocked by a
 * rewarded video and recorded in the PlayerPrefs key HaveBuyBall. OnEnable shows or hides the
 * button and its diamond marker from that flag and ad readiness; ClickButton either plays the
 * effect or opens UnLockPanel, whose confirm calls WatchVideoAds. ShowTornado activates the
 * platform and schedules the sounds and the hide, and a MoveComplete value other than -1 or
 * disabling this component hides it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// 预言鹦鹉，魔法，换装时的特效飞球点击逻辑，及放炸弹特效。
/// </summary>
public class ParrotEffect : MonoBehaviour {

	public GameObject Button,ButtonPoint;
	public GameObject UpgradeLight;
	public GameObject UnLockPanel;
	public AudioClip HitAudio;
	public AudioClip GasAudio;
	public AudioClip ExplosionAudio;

	PlayerAniController playerControl;
	Transform Player;//玩家
	Transform TornadoTra;//场景平台
	
	void Awake(){
		playerControl = GameObject.FindObjectOfType(typeof(PlayerAniController)) as PlayerAniController;
		Player = playerControl.transform;
		Transform TerrainPrefab = Player.parent;//平台所有物件
		// Find matches by name among the direct children of the player's parent only.
		TornadoTra = TerrainPrefab.Find("CrackedGround");//平台
	}

	void OnEnable(){
		//看视频没购买时，显示按钮
		if(PlayerPrefs.GetInt("HaveBuyBall",0)==0){
			//假如能看视频才显示钻石标识符
			if(Advertisement.IsReady("rewardedVideo"))
			{
				ButtonPoint.SetActive(true);
				Button.SetActive(true);
			}
			else{
				// Without a ready ad only the button hides, and ButtonPoint keeps its previous
				// state.
				Button.SetActive(false);
			}

		}
		else{
			ButtonPoint.SetActive(false);//购买后，钻石标识符隐藏
			Button.SetActive(true);
		}
		if(UpgradeLight.activeSelf)UpgradeLight.SetActive(false);
	}

	void OnDisable(){
		if(TornadoTra!=null){
			TornadoTra.gameObject.SetActive(false);
		}
	}

	//点击
	public void ClickButton () {
		if(PlayerPrefs.GetInt("HaveBuyBall",0)!=0){
			ShowTornado();
		}
		else{
			if(!UnLockPanel.activeSelf){
				UnLockPanel.SetActive(true);
			}
		}
	}
	//确认购买
	public void WatchVideoAds(){
		if(Advertisement.IsReady("rewardedVideo"))
		{
			Advertisement.Show("rewardedVideo", new ShowOptions() {
				resultCallback = result => {
					if(result==ShowResult.Finished){
						//是否购买
						PlayerPrefs.SetInt("HaveBuyBall",1);
						// The unlock flag is saved before this check, so it persists even when
						// UIOutDoor.instance is null and the UI is left unchanged.
						if(UIOutDoor.instance!=null){
							ButtonPoint.SetActive(false);
							UpgradeLight.SetActive(true);
							UnLockPanel.SetActive(false);
							//购买成功，高亮按钮
							Invoke("HideLight",3);
						}
					}
				}
			});
		}
	}
	public void Cancel(){
		UnLockPanel.SetActive(false);
	}
	//高亮3秒后关闭
	void HideLight(){
		UpgradeLight.SetActive(false);
	}



	void Start () {
		//注册换装完成事件
		playerControl.MoveComplete += HandleMoveComplete;
	}
	void HandleMoveComplete (object sender, int e)
	{
		// -1 leaves the effect running; any other value hides it.
		if(e!=-1){
		    //换装后，特效关闭
		    TornadoTra.gameObject.SetActive(false);
		}
	}

	//敲击声
	void PlayHitSound(){
		playerControl.PlayAudio(HitAudio,false,true);
	}
	//爆炸声
	void PlayExplosionSound(){
		//爆炸
		playerControl.PlayAudio(ExplosionAudio,false,true);
		//气体
		playerControl.PlayAudio(GasAudio);
	}


	/// <summary>
	/// 购买后，点击换装按钮，显示魔法飞球特效
	/// </summary>
	public void ShowTornado () {
		// Clicks while the effect is active are ignored, so nothing is scheduled twice; the hit
		// sound plays at 0.2 seconds, explosion and gas at 1.9 seconds, and the effect hides at 8
		// seconds.
		if(!TornadoTra.gameObject.activeSelf){
		    //显示特效
		    TornadoTra.gameObject.SetActive(true);
			    Invoke("PlayHitSound",0.2f);
			    Invoke("PlayExplosionSound",1.9f);
			    Invoke("HideEffect",8);
			
		}
	}
	//关闭
	void HideEffect(){
		TornadoTra.gameObject.SetActive(false);
	}
}
