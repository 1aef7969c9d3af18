/*
 * Runs the dragon's idle thunder and fire actions. Each one sets the shared PlayerAniController's
 * repeat state to PlayAction and plays a clip. Thunder also starts a particle effect, and fire
 * launches a ball.
 */
using UnityEngine;

public class DragonIdleEffect : MonoBehaviour {

	public ParticleSystem ThunderEffect;

	public Transform FirePos; //喷火的位置
	public GameObject FireBall; //火球

	public PlayerAniController PlayerControl; //龙代码
	public AudioClip ThunderClip;//教程动画音效
	public AudioClip FireClip;
	public void IdleThunder()
	{
		PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
		PlayerControl.PlayAudio (ThunderClip,false,false);
		ThunderEffect.Play ();
	}

	public void IdleFire()
	{
		GameObject fire = GameObject.Instantiate(FireBall, FirePos.position, FirePos.rotation); //将火球实例化
		Rigidbody r = fire.GetComponent<Rigidbody> ();
		// The direction takes x and z from FirePos and y from this object's forward; the impulse
		// of 5 then pushes the ball along the negated vector, away from where FirePos faces.
		Vector3 forward = new Vector3(FirePos.forward.x,transform.forward.y,FirePos.forward.z);
		r.AddForce (-forward* 5, ForceMode.Impulse);

		PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
		PlayerControl.PlayAudio (FireClip,false,false);
	}
}
