using UnityEngine;
using System.Collections;

/// <summary>
/// A full-screen cover that fades out over the given seconds, hiding what changes behind it
/// (the bathroom's jumps of the pet to and from the toilet).
/// </summary>
public class FadeIn : MonoBehaviour
{
    public UIWidget FadeWidget;//遮罩

    public void StartFadeIn(float time)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(time));
    }

    IEnumerator Fade(float time)
    {
        FadeWidget.gameObject.SetActive(true);
        float passed = 0;
        while (passed < time)
        {
            FadeWidget.alpha = 1f - passed / time;
            passed += Time.deltaTime;
            yield return null;
        }
        FadeWidget.alpha = 0;
        FadeWidget.gameObject.SetActive(false);
    }
}
