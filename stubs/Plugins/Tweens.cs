// Small working replacements for the LeanTween and iTween plugins, written from the game's calls:
// tweens move and rotate game objects linearly over the given time, driven by the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class Tween
{
	public GameObject target;
	public bool lean;
	public float duration, elapsed;
	public Action<float> apply;

	static List<Tween> _running = new List<Tween>();
	static bool _hooked;

	public static void Add(Tween tween)
	{
		if (!_hooked) { Host.Frame += Tick; _hooked = true; }
		_running.Add(tween);
	}
	public static void Cancel(GameObject target, bool lean) => _running.RemoveAll(t => t.lean == lean && ReferenceEquals(t.target, target));

	static void Tick()
	{
		foreach (Tween tween in new List<Tween>(_running))
		{
			if (!_running.Contains(tween)) continue;
			if (!(tween.target is null) && tween.target == null) { _running.Remove(tween); continue; }
			tween.elapsed += Time.deltaTime;
			float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
			if (t >= 1f) _running.Remove(tween);
			tween.apply(t);
		}
	}

	public static Tween Move(GameObject go, Vector3 to, float time, bool lean)
	{
		Vector3 from = go.transform.position;
		return new Tween { target = go, lean = lean, duration = time, apply = t => go.transform.position = Vector3.Lerp(from, to, t) };
	}
	/// <summary>Turns from the current angles to the angles that target gives for them.</summary>
	public static Tween Rotate(GameObject go, Func<Vector3, Vector3> target, float time, bool lean)
	{
		Vector3 e = go.transform.localEulerAngles;
		Vector3 from = new Vector3(Signed(e.x), Signed(e.y), Signed(e.z));
		Vector3 to = target(from);
		return new Tween { target = go, lean = lean, duration = time, apply = t => go.transform.localEulerAngles = Vector3.Lerp(from, to, t) };
	}
	static float Signed(float angle) => angle > 180f ? angle - 360f : angle;
}

public static class LeanTween
{
	public static void move(GameObject go, Vector3 to, float time) => Tween.Add(Tween.Move(go, to, time, true));
	public static void rotate(GameObject go, Vector3 to, float time) => Tween.Add(Tween.Rotate(go, from => to, time, true));
	public static void cancel(GameObject go) => Tween.Cancel(go, true);
	/// <summary>Calls back once, after the delay.</summary>
	public static void delayedCall(float delay, Action callback) =>
		Tween.Add(new Tween { lean = true, duration = delay, apply = t => { if (t >= 1f) callback(); } });
}

public static class iTween
{
	/// <summary>
	/// This stub moves and rotates linearly, unlike iTween, whose default easing is an exponential
	/// ease-out; RotateTo and RotateAdd below are linear in the same way.
	/// </summary>
	public static void MoveTo(GameObject go, Vector3 position, float time) => Tween.Add(Tween.Move(go, position, time, false));
	public static void RotateTo(GameObject go, Vector3 rotation, float time) => Tween.Add(Tween.Rotate(go, from => rotation, time, false));
	public static void RotateAdd(GameObject go, Vector3 amount, float time) => Tween.Add(Tween.Rotate(go, from => from + amount, time, false));
}
