/*
 * Static coroutines fade a UI image, text, sprite or canvas group from its current alpha to a
 * target colour or alpha over a duration in seconds. Each one reads the starting alpha once, then
 * advances a 0-to-1 progress value by scaled frame time on every yield and blends alpha with
 * SmoothStep. It checks the target for null before starting and again on every frame, and ends the
 * fade by snapping to the target value.
 */
using System.Collections;
using UnityEngine;

public static class MMFade
{
	/// <summary>
	/// Only alpha is interpolated; the red, green and blue of color are applied in full from the
	/// first frame.
	/// </summary>
	public static IEnumerator FadeImage(UI2DSprite target, float duration, Color color)
	{
		if (target == null)
		{
			yield break;
		}
		float alpha = target.color.a;
		float t = 0f;
		while (t < 1f)
		{
			// Checked on every frame because the Unity object can be destroyed while the coroutine
			// waits between frames.
			if (target == null)
			{
				yield break;
			}
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.color = newColor;
			yield return null;
			// Progress uses scaled time, so a timeScale of 0 stalls the fade; with duration 2 and
			// deltaTime 0.02, t grows by 0.01 per frame, about 100 frames.
			t += Time.deltaTime / duration;
		}
		target.color = color;
	}

	public static IEnumerator FadeImage(UnityEngine.UI.Image target, float duration, Color color)
	{
		if (target == null)
		{
			yield break;
		}
		float alpha = target.color.a;
		float t = 0f;
		while (t < 1f)
		{
			if (target == null)
			{
				yield break;
			}
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.color = newColor;
			yield return null;
			t += Time.deltaTime / duration;
		}
		target.color = color;
	}

	public static IEnumerator FadeText(UnityEngine.UI.Text target, float duration, Color color)
	{
		if (target == null)
		{
			yield break;
		}
		float alpha = target.color.a;
		float t = 0f;
		while (t < 1f)
		{
			if (target == null)
			{
				yield break;
			}
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.color = newColor;
			yield return null;
			t += Time.deltaTime / duration;
		}
		target.color = color;
	}

	public static IEnumerator FadeSprite(SpriteRenderer target, float duration, Color color)
	{
		if (target == null)
		{
			yield break;
		}
		float alpha = target.material.color.a;
		float t = 0f;
		while (t < 1f)
		{
			if (target == null)
			{
				yield break;
			}
			Color newColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
			target.material.color = newColor;
			// Here t advances before the yield, so the loop can exit with t above 1; SmoothStep
			// clamps t, so the closing assignment still lands exactly on color.a.
			t += Time.deltaTime / duration;
			yield return null;
		}
		Color finalColor = new Color(color.r, color.g, color.b, Mathf.SmoothStep(alpha, color.a, t));
		target.material.color = finalColor;
	}

	public static IEnumerator FadeCanvasGroup(CanvasGroup target, float duration, float targetAlpha)
	{
		if (target == null)
		{
			yield break;
		}
		float currentAlpha = target.alpha;
		float t = 0f;
		while (t < 1f)
		{
			if (target == null)
			{
				yield break;
			}
			float newAlpha = Mathf.SmoothStep(currentAlpha, targetAlpha, t);
			target.alpha = newAlpha;
			t += Time.deltaTime / duration;
			yield return null;
		}
		// Snaps to the exact target, since the last loop step sets a value from t just below 1.
		target.alpha = targetAlpha;
	}
}
