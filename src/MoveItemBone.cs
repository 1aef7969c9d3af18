/*
 * Plays a bone treat in one of two random variants. In the first, the bone follows Path while the
 * player plays EatBone, then swaps to the held MouseBone copy and after 1.4 seconds is thrown
 * along Path2. In the second, it follows Path3 for twice MoveTime, then EatBone2 plays for 4
 * seconds. Both end in ActionEnd, which hides the bone and calls MoveItemEnd on the MoveItemDog of
 * the same object.
 */
using DG.Tweening;
using UnityEngine;

public class MoveItemBone : MonoBehaviour
{
	[Header("Player")]
	public Transform PlayerPos;

	public Transform Player;

	private PlayerAniController playerControl;

	private Animator PlayerAni;

	[Header("Bone")]
	public Transform Bone;

	public GameObject MouseBone;

	[Header("Audio")]
	public AudioClip DogAudio;

	public AudioClip DogAudio2;

	[Header("Path")]
	public Transform BonePos;

	public DOTweenPath Path;

	public DOTweenPath Path2;

	public DOTweenPath Path3;

	private Vector3 SetPos;

	public float MoveTime = 1f;

	private int Rand;

	private void Start()
	{
		playerControl = Player.GetComponent<PlayerAniController>();
		PlayerAni = Player.GetComponent<Animator>();
	}

	public void StartMove()
	{
		Bone.gameObject.SetActive(true);
		Bone.transform.localPosition=BonePos.localPosition;
		Bone.transform.localRotation=BonePos.localRotation;
		// Integer Range excludes the upper bound, so Rand is 0 or 1; OnMoveEnd reads it again to
		// pick the matching ending.
		Rand = Random.Range(0, 2);
		if (Rand == 0)
		{
			PlayerAni.SetTrigger("EatBone");
			Bone.DOPath(Path.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetAutoKill(true).OnComplete(OnMoveEnd).SetEase(Ease.Linear).SetOptions(false, AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z);
		}
		else
		{
			Bone.DOPath(Path3.wps.ToArray(), MoveTime * 2, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetAutoKill(true).OnComplete(OnMoveEnd).SetEase(Ease.Linear).SetOptions(false, AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z);
		}

	}

	private void OnMoveEnd()
	{
		if (Rand == 0)
		{
			Bone.gameObject.SetActive(false);
			MouseBone.SetActive(true);
			playerControl.PlayAudio(DogAudio, true, false);
			Invoke("ThrowAwayBone", 1.4f);

		}
		else
		{
			PlayerAni.SetTrigger("EatBone2");
			Bone.gameObject.SetActive(false);
			Invoke("ActionEnd", 4);
			playerControl.PlayAudio(DogAudio2, true, false);
		}
	}

	private void ThrowAwayBone()
	{
		Bone.gameObject.SetActive(true);
		MouseBone.SetActive(false);
		// The thrown bone starts from the held copy's world pose, not from BonePos.
		Bone.position = MouseBone.transform.position;
		Bone.rotation = MouseBone.transform.rotation;
		Bone.DOPath(Path2.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetAutoKill(true).OnComplete(ActionEnd).SetEase(Ease.Linear).SetOptions(false, AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z);
	}

	private void ActionEnd()
	{
		Bone.gameObject.SetActive(false);
		//呼叫結束
		this.gameObject.GetComponent<MoveItemDog>().MoveItemEnd();
	}

	public void Stop()
	{
		PlayerAni.SetBool("Run", false);
		// Stops a pending ThrowAwayBone or ActionEnd and kills the running path, whose OnComplete
		// does not fire on kill, so MoveItemEnd is not reached from here.
		CancelInvoke();
		Bone.DOKill();
		MouseBone.SetActive(false);
		Bone.gameObject.SetActive(false);
	}
}
