// The host's part: helpers that lay out a scene as a plain object graph, the way the engine's scene files would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	/// <summary>What the engine's event triggers and buttons would call on a player's input.</summary>
	public sealed class Trigger : MonoBehaviour
	{
		public readonly Dictionary<string, Action> on = new Dictionary<string, Action> ();
	}

	public static class Layout
	{
		/// <summary>A new object under the parent at the local position; inactive when asked.</summary>
		public static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
		{
			var go = new GameObject (name);
			go.transform.SetParent (parent, false);
			go.transform.localPosition = new Vector3 (x, y, 0);
			go.SetActive (active);
			return go;
		}

		public static GameObject Make (string name, GameObject parent, float x = 0, float y = 0, bool active = true)
		{
			return Make (name, parent == null ? null : parent.transform, x, y, active);
		}

		public static T Add<T> (this GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T> ();
			set?.Invoke (c);
			return c;
		}

		/// <summary>An image with a blank sprite named after the object; disabled when asked.</summary>
		public static Image Img (this GameObject go, bool enabled = true)
		{
			return go.Add<Image> (i => { i.sprite = Resources.Load<Sprite> (go.name); i.enabled = enabled; });
		}

		public static Text Label (this GameObject go, string text, bool enabled = true)
		{
			return go.Add<Text> (t => { t.text = text; t.enabled = enabled; });
		}

		public static BoxCollider2D Box (this GameObject go, float width, float height, bool enabled = true)
		{
			return go.Add<BoxCollider2D> (b => { b.size = new Vector2 (width, height); b.enabled = enabled; });
		}

		public static ParticleSystem Particles (this GameObject go)
		{
			return go.Add<ParticleSystem> ();
		}

		/// <summary>A tween component, disabled until a script starts it.</summary>
		public static T Tween<T> (this GameObject go, Vector3 from, Vector3 to, float duration = 0.5f, UITweener.Style style = UITweener.Style.Once) where T : UITweener
		{
			return go.Add<T> (t => {
				typeof(T).GetField ("from").SetValue (t, from);
				typeof(T).GetField ("to").SetValue (t, to);
				t.duration = duration;
				t.style = style;
				t.enabled = false;
			});
		}

		/// <summary>The idle pulse that scripts switch on and off on tools.</summary>
		public static TweenScale Pulse (this GameObject go)
		{
			return go.Tween<TweenScale> (Vector3.one, new Vector3 (1.1f, 1.1f, 1), 0.5f, UITweener.Style.PingPong);
		}

		public static Button Btn (this GameObject go, Action click, bool interactable = true)
		{
			go.On ("Click", click);
			return go.Add<Button> (b => b.interactable = interactable);
		}

		/// <summary>Wires a player's event (Click, PointerDown, PointerUp, BeginDrag, Drag, EndDrag) to a handler.</summary>
		public static GameObject On (this GameObject go, string evt, Action handler)
		{
			(go.GetComponent<Trigger> () ?? go.Add<Trigger> ()).on [evt] = handler;
			return go;
		}

		/// <summary>Wires BeginDrag, Drag and EndDrag to the handlers of that name on the script, where it has them.</summary>
		public static GameObject Drags (this GameObject go, MonoBehaviour script, string prefix = "")
		{
			foreach (string evt in new [] { "BeginDrag", "Drag", "EndDrag" }) {
				MethodInfo m = script.GetType ().GetMethod (prefix + evt, Type.EmptyTypes);
				if (m != null)
					go.On (evt, () => m.Invoke (script, null));
			}
			return go;
		}

		/// <summary>The scene's sound controller, its five sources and a blank clip for each of its clip fields.</summary>
		public static SoundController Sounds (Transform parent = null)
		{
			GameObject go = Make ("SoundController", parent);
			var sc = go.Add<SoundController> ();
			sc._effects = go.Add<AudioSource> ();
			sc._bgMusic = go.Add<AudioSource> ();
			sc._oxygenMaskSound = go.Add<AudioSource> ();
			sc._laserSound = go.Add<AudioSource> ();
			sc._cottonBudRubbingSound = go.Add<AudioSource> ();
			foreach (FieldInfo f in typeof(SoundController).GetFields ())
				if (f.FieldType == typeof(AudioClip))
					f.SetValue (sc, new AudioClip (f.Name, 1f));
			return sc;
		}

		/// <summary>The full-screen fade, the ads object and the sounds that every menu and level holds.</summary>
		public static void Common (Transform canvas)
		{
			Make ("Fade", canvas).Img (false).gameObject.Add<Fade> ();
			Make ("AdsController").Add<AdsController> ();
			Sounds ();
		}
	}
}
