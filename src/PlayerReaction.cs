/*
 * Base for ScriptableObject reactions. Init caches a WaitForSeconds of delay, finds a scene
 * AudioSource if none is set, then runs SpecificInit. React needs a MonoBehaviour host to run the
 * coroutine, which waits that delay and then calls ImmediateReaction.
 */
using UnityEngine;
using System.Collections;

public abstract class PlayerReaction : ScriptableObject
{
    public float delay;
    public AudioSource audiosource;

    protected WaitForSeconds wait;

    protected abstract void ImmediateReaction();

    public void Init()
    {
        wait = new WaitForSeconds(delay);
        if (!audiosource)
        {
            audiosource = FindObjectOfType<AudioSource>();
        }

        SpecificInit();
    }


    protected virtual void SpecificInit()
    {

    }
    public void React(MonoBehaviour monoBehaviour)
    {
        monoBehaviour.StartCoroutine(ReactCoroutine());
    }
    IEnumerator ReactCoroutine() {
        yield return wait;
        ImmediateReaction();
    }
}
