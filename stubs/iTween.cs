// A small working replacement of the iTween tweening library: Hash and RotateTo, as the scripts call them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>The component that RotateTo adds to its target; the frame loop updates it.</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, easeInOutQuad, linear }

	struct Tween
	{
		public bool running;
		public float from, to, time, elapsed;
		public EaseType ease;
	}

	readonly Tween[] tweens = new Tween[3];

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Turns the target's local rotation on each axis named ("x", "y", "z") to that angle over "time"
	/// seconds of game time, the shorter way round. A new call on an axis replaces the one running on it.
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		Vector3 angles = target.transform.localEulerAngles;
		for (int axis = 0; axis < 3; axis++)
		{
			string key = "xyz".Substring(axis, 1);
			if (args.ContainsKey(key))
				tween.tweens[axis] = new Tween { running = true, from = angles[axis], to = Convert.ToSingle(args[key]), time = Convert.ToSingle(args["time"]), ease = (EaseType)args["easetype"] };
		}
	}

	void Update()
	{
		Vector3 angles = transform.localEulerAngles;
		float[] values = { angles.x, angles.y, angles.z };
		for (int axis = 0; axis < 3; axis++)
		{
			ref Tween tween = ref tweens[axis];
			if (!tween.running)
				continue;
			tween.elapsed += Time.deltaTime;
			float t = Math.Min(tween.elapsed / tween.time, 1f);
			float turn = ((tween.to - tween.from) % 360 + 540) % 360 - 180;
			values[axis] = tween.from + turn * Ease(tween.ease, t);
			tween.running = t < 1;
		}
		transform.localEulerAngles = new Vector3(values[0], values[1], values[2]);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeOutExpo: return 1 - MathF.Pow(2, -10 * t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			default: return t;
		}
	}
}
