// Stands in for the iTween tween plug-in: a small replacement written from the scripts' calls. Each tween is a component
// on its target that eases position, scale or rotation on the engine stand-in's clock and ends exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInBack, easeInOutBack, easeInOutSine }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Hashtable args;
	float startTime, delay, time = 1f;
	bool local, begun;
	/// <summary>
	/// With no easetype the tween is linear here, while iTween's default ease is easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	Vector3 from, to;

	/// <summary>Pairs of key and value; keys are read without regard to case.</summary>
	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i].ToString ().ToLowerInvariant ()] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Move); }

	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Scale); }

	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Rotate); }

	static void Launch (GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
		tween.startTime = Time.time;
		tween.delay = Number (args, "delay", 0f);
		// Only time sets the length; iTween's speed key is not read here.
		tween.time = Number (args, "time", 1f);
		tween.local = args ["islocal"] is bool isLocal && isLocal;
		if (args ["easetype"] is EaseType easeType)
			tween.ease = easeType;
	}

	static float Number (Hashtable args, string key, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	Vector3 Current {
		get {
			if (kind == Kind.Move)
				return local ? transform.localPosition : transform.position;
			return kind == Kind.Scale ? transform.localScale : transform.localEulerAngles;
		}
		set {
			if (kind == Kind.Scale)
				transform.localScale = value;
			else if (kind == Kind.Rotate)
				transform.localEulerAngles = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Begin ()
	{
		begun = true;
		foreach (Component c in gameObject.components.ToArray ())
			if (c is iTween other && other != this && other.begun && other.kind == kind)
				Destroy (other);
		from = Current;
		string whole = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
		to = args [whole] is Vector3 target ? target : from;
		if (args.ContainsKey ("x")) to.x = Number (args, "x", 0);
		if (args.ContainsKey ("y")) to.y = Number (args, "y", 0);
		if (args.ContainsKey ("z")) to.z = Number (args, "z", 0);
		if (kind == Kind.Rotate)
			to = new Vector3 (Nearest (from.x, to.x), Nearest (from.y, to.y), Nearest (from.z, to.z));
	}

	/// <summary>The target angle taken the short way round from the current one.</summary>
	static float Nearest (float from, float to)
	{
		float delta = ((to - from) % 360f + 540f) % 360f - 180f;
		return from + delta;
	}

	void Update ()
	{
		float elapsed = Time.time - startTime - delay;
		if (elapsed < 0 || destroyPending)
			return;
		if (!begun)
			Begin ();
		float t = time <= 0 ? 1f : Math.Min (elapsed / time, 1f);
		Current = Vector3.LerpUnclamped (from, to, Ease (t));
		if (t >= 1f)
			Destroy (this);
	}

	float Ease (float t)
	{
		const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
		switch (ease) {
		case EaseType.easeOutBack:
			return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
		case EaseType.easeInBack:
			return c3 * t * t * t - c1 * t * t;
		case EaseType.easeInOutBack:
			return t < 0.5f ? (2 * t) * (2 * t) * ((c2 + 1) * 2 * t - c2) / 2 : ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
		case EaseType.easeInOutSine:
			return -((float)Math.Cos (Math.PI * t) - 1) / 2;
		default:
			return t;
		}
	}
}
