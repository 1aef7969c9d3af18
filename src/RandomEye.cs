/*
 * Drives a blink on one blend shape of a skinned mesh. Resume schedules SetEyeBlink every 4
 * seconds after 1 second, and each call starts EyeSet, which steps the weight through 30, 50, 100,
 * 50 and 0 over about 0.18 seconds. Pause and OnDisable cancel both the schedule and any running
 * blink.
 */
using System;
using System.Collections;
using UnityEngine;

public class RandomEye : MonoBehaviour {

    public SkinnedMeshRenderer BlendShapes;

    public int CurrentEyeIndex =0;
    /// <summary>
    /// Wait objects are reused so that blink steps do not allocate new ones.
    /// </summary>
    WaitForSeconds seconds1 = new WaitForSeconds(0.03f);
    WaitForSeconds seconds2 = new WaitForSeconds(0.06f);

    void SetEyeBlink()
    {
        if (!gameObject.activeSelf)
        {
            CancelInvoke("SetEyeBlink");
            return;
        }

        // The int overload of Range excludes its upper bound, so the delay is 0 or 1 second.
        float time = UnityEngine.Random.Range(0, 2);


        StartCoroutine(EyeSet(time));
        
    }

   IEnumerator EyeSet(float  time)
    {
        yield return new WaitForSeconds(time);


        BlendShapes.SetBlendShapeWeight(CurrentEyeIndex, 30f);
        yield return seconds1;

        BlendShapes.SetBlendShapeWeight(CurrentEyeIndex, 50f);
        yield return seconds1;

        BlendShapes.SetBlendShapeWeight(CurrentEyeIndex, 100f);
        yield return seconds2;

        BlendShapes.SetBlendShapeWeight(CurrentEyeIndex, 50f);
        yield return seconds2;

        BlendShapes.SetBlendShapeWeight(CurrentEyeIndex, 0f);
    }

    public void Pause()
    {
        CancelInvoke("SetEyeBlink");
        StopAllCoroutines();
    }

    public void Resume()
    {
        CancelInvoke();
        StopAllCoroutines();
        if (!IsInvoking("SetEyeBlink"))
        {
            InvokeRepeating("SetEyeBlink", 1f, 4f);
        }
    }
    void OnDisable()
    {
        Pause();
    }
}
