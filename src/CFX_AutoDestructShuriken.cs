/*
 * Polls the particle system every half second after each enable. Once neither it nor its children
 * have live particles, it deactivates or destroys the object, depending on OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;
	private WaitForSeconds seconds = new WaitForSeconds(0.5f);

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = this.GetComponent<ParticleSystem>();
		while(ps != null)
		{
			yield return seconds;
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
				{
					GameObject.Destroy(this.gameObject);
				}
				break;
			}
		}
	}
}
