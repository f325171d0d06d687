using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a canvas group at a rate in alpha per second (1 / seconds), then calls back.
/// </summary>
public static class FadeInOut
{
	public static IEnumerator FadeIn(CanvasGroup group, float speed, Callback onFinish = null)
	{
		while (group.alpha < 1f)
		{
			group.alpha = Mathf.Clamp01(group.alpha + speed * Time.deltaTime);
			yield return null;
		}
		if (onFinish != null)
		{
			onFinish();
		}
	}

	public static IEnumerator FadeOut(CanvasGroup group, float speed = 1f, Callback onFinish = null)
	{
		while (group.alpha > 0f)
		{
			group.alpha = Mathf.Clamp01(group.alpha - speed * Time.deltaTime);
			yield return null;
		}
		if (onFinish != null)
		{
			onFinish();
		}
	}
}
