// Replacement for the iTween tweening plug-in, only the members the game calls. A tween is a
// component on its target, so it advances only while the target is active. ValueTo goes from
// "from" to "to" over "time" along the named ease and sends "onupdate" (the value) each frame and
// "oncomplete" at the end to the target; a new ValueTo restarts the target's value tween. MoveTo
// moves the target to "y" with easeOutQuad. Pause holds the target's tweens.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable _args;
	private bool _isValue;
	private bool _paused;
	private float _elapsed;
	private float _fromY;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween._isValue)
			{
				tween.enabled = false;
				Destroy(tween);
			}
		}
		Start(target, args, true);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Start(target, args, false);
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween._paused = true;
		}
	}

	private static void Start(GameObject target, Hashtable args, bool isValue)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._args = args;
		tween._isValue = isValue;
		tween._fromY = target.transform.position.y;
	}

	private float Number(string key, float otherwise)
	{
		return _args.ContainsKey(key) ? Convert.ToSingle(_args[key]) : otherwise;
	}

	private static float Ease(string name, float t)
	{
		switch (name)
		{
			case "easeInQuint":
				return t * t * t * t * t;
			case "easeInOutSine":
				return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
			case "easeOutQuad":
				return -t * (t - 2f);
			default:
				return t;
		}
	}

	private void Update()
	{
		if (_paused)
		{
			return;
		}
		_elapsed += Time.deltaTime;
		float time = Number("time", 1f);
		float t = time > 0 ? Mathf.Clamp01(_elapsed / time) : 1f;
		if (_isValue)
		{
			float from = Number("from", 0f), to = Number("to", 1f);
			float value = from + (to - from) * Ease((string)(_args["easetype"] ?? "linear"), t);
			if (_args.ContainsKey("onupdate"))
			{
				gameObject.SendMessage((string)_args["onupdate"], value);
			}
		}
		else
		{
			Vector3 position = transform.position;
			position.y = _fromY + (Number("y", _fromY) - _fromY) * Ease("easeOutQuad", t);
			transform.position = position;
		}
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
			if (_args.ContainsKey("oncomplete"))
			{
				gameObject.SendMessage((string)_args["oncomplete"]);
			}
		}
	}
}
