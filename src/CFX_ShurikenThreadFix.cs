/*
 * On enable, turns off emission on every particle system in this object and its children. After
 * waiting one frame, it turns emission back on and restarts each system with its children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	void OnEnable ()
	{
		systems = this.GetComponentsInChildren<ParticleSystem>();

		//Disable Emission
		foreach(ParticleSystem ps in systems)
		{
			var em = ps.emission;
			em.enabled = false;
		}

		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame ()
	{
		yield return null;

		foreach(ParticleSystem ps in systems)
		{
			//Reenable emission and restart particle system
			var emission = ps.emission;
			emission.enabled = true;
			ps.Play(true);
		}
	}
}
