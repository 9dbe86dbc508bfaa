// Stand-in for iTween (the tweening plug-in): ScaleTo, MoveTo and ShakePosition, each a real tween over the engine's frames
// for the given time, ending at its target; a shake ends where it started. The tween lives on the target, as a component.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Vector3 from = target.transform.localScale;
		Run(target, time, t => target.transform.localScale = from + (scale - from) * t);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Vector3 from = target.transform.localPosition;
		Run(target, time, t => target.transform.localPosition = from + (position - from) * t);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Vector3 from = target.transform.localPosition;
		Run(target, time, t => target.transform.localPosition = t < 1f ? from + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) : from);
	}

	static void Run(GameObject target, float time, Action<float> apply)
	{
		iTween tween = target.AddComponent(typeof(iTween)) as iTween;
		tween.StartCoroutine(tween.Tween(time, apply));
	}

	IEnumerator Tween(float time, Action<float> apply)
	{
		float elapsed = 0f;
		while (elapsed < time)
		{
			yield return null;
			elapsed += Time.deltaTime;
			// Values move linearly here; real iTween eases by default, with easeOutExpo, unless
			// given an ease type.
			apply(Math.Min(elapsed / time, 1f));
		}
		Destroy(this);
	}
}
