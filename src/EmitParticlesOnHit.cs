/*
 * On each collision it emits a particle burst and clears the manager's static combo fields, so the
 * next block hit scores base points again.
 */
using UnityEngine;
 
[RequireComponent(typeof(ParticleSystem))]
public class EmitParticlesOnHit : MonoBehaviour {
    public int NumberOfParticles = 30;

    void OnCollisionEnter(Collision c) {
        GetComponent<ParticleSystem>().Emit(NumberOfParticles);
        GameBreakManager.touch_count = 0;
        GameBreakManager.is_touched = false;
    }

}
