/*
 * Counts down effectDuration from each enable. When it runs out, it stops the particle system and
 * its children and disables any CFX_Demo_Translate on the object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float d;

	void OnEnable()
	{
		d = effectDuration;
	}

	void Update()
	{
		if(d > 0)
		{
			d -= Time.deltaTime;
			if(d <= 0f)
			{
				GetComponent<ParticleSystem>().Stop(true);

				var translating = gameObject.GetComponent<CFX_Demo_Translate>();
				if(translating != null)
				{
					translating.enabled = false;
				}
			}
		}
	}
}
