// The host's part: turns the player's typed actions into input events and frames of the engine stand-in.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static class Commands
	{
		public const string Help =
			"wait S | click OBJ | drag OBJ TARGET [S] | stroke OBJ TARGET [LENGTH] [FRAMES] [STEPS] | key K | show OBJ | tree [OBJ]\n" +
			"load SCENE [LEVEL] [CHARACTER] | prefs | help | quit";

		/// <summary>Runs one command line; false when the line asks to quit.</summary>
		public static bool Run (string line)
		{
			string[] w = line.Split (new [] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w [0].StartsWith ("#"))
				return true;
			try {
				switch (w [0]) {
				case "wait": EngineHost.Run (Number (w, 1, 1)); break;
				case "click": Click (Find (w [1])); break;
				case "drag": Drag (Find (w [1]), Find (w [2]).transform.position, Number (w, 3, 0.5f)); break;
				case "stroke": Stroke (Find (w [1]), Find (w [2]).transform.position, Number (w, 3, 200), (int)Number (w, 4, 20), (int)Number (w, 5, 0)); break;
				case "key": EngineHost.PressKey (Enum.Parse<KeyCode> (w [1])); EngineHost.Step (); break;
				case "show": Say (Describe (Find (w [1]))); break;
				case "tree": Tree (w.Length > 1 ? Find (w [1]) : null); break;
				case "load": Load (w); break;
				case "prefs": foreach (var p in EngineHost.SavedPrefs) Say (p.Key + " = " + p.Value); break;
				case "quit": return false;
				default: Say (Help); break;
				}
			} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
				Say ("? " + e.Message + "\n" + Help);
			}
			return true;
		}

		static void Say (string text)
		{
			Console.WriteLine (text);
		}

		static float Number (string[] w, int index, float fallback)
		{
			return w.Length > index ? float.Parse (w [index], CultureInfo.InvariantCulture) : fallback;
		}

		public static GameObject Find (string path)
		{
			return EngineHost.Find (path) ?? throw new ArgumentException ("no object '" + path + "' in " + EngineHost.CurrentScene);
		}

		static bool Fire (GameObject go, string evt)
		{
			Trigger trigger = go.GetComponent<Trigger> ();
			if (trigger == null || !go.activeInHierarchy || !trigger.on.TryGetValue (evt, out Action handler))
				return false;
			handler ();
			return true;
		}

		/// <summary>Whether the player can see, and so touch, the object: it is active and neither it nor a parent is
		/// scaled to zero; otherwise it says so.</summary>
		static bool Shown (GameObject go)
		{
			bool shown = go.activeInHierarchy;
			for (Transform t = go.transform; t != null; t = t.parent)
				shown &= t.localScale.x != 0 && t.localScale.y != 0;
			if (!shown)
				Say (go.name + " is not shown");
			return shown;
		}

		/// <summary>A tap: pointer down, click and pointer up, each where the object wires it; an object that is not
		/// shown, or a button that is not interactable, ignores it.</summary>
		public static void Click (GameObject go)
		{
			if (!Shown (go))
				return;
			Button button = go.GetComponent<Button> ();
			if (button != null && !button.interactable) {
				Say (go.name + " is not interactable");
				return;
			}
			EngineHost.SetMouse (go.transform.position);
			bool fired = Fire (go, "PointerDown") | Fire (go, "Click");
			EngineHost.Step ();
			if (!(Fire (go, "PointerUp") | fired))
				Say (go.name + " takes no click");
		}

		/// <summary>Picks the object up, carries it onto the point and holds it there, one Drag a frame, then lets go.</summary>
		public static void Drag (GameObject go, Vector3 to, float seconds)
		{
			if (!Shown (go))
				return;
			Fire (go, "PointerDown");
			if (!Fire (go, "BeginDrag"))
				Say (go.name + " takes no drag");
			EngineHost.SetMouse (to);
			for (float t = 0; t < seconds; t += EngineHost.FrameTime) {
				Fire (go, "Drag");
				EngineHost.Step ();
			}
			Fire (go, "EndDrag");
			Fire (go, "PointerUp");
			EngineHost.Step ();
		}

		/// <summary>A downward stroke through the point in pointer steps spread over the frames (one a frame unless more
		/// steps are asked); fewer frames make a faster stroke, more steps than frames a touch reporting faster than frames.</summary>
		public static void Stroke (GameObject go, Vector3 through, float length, int frames, int steps = 0)
		{
			if (!Shown (go))
				return;
			if (steps <= 0)
				steps = frames;
			Vector3 top = through + new Vector3 (0, length / 2, 0);
			EngineHost.SetMouse (top);
			Fire (go, "PointerDown");
			Fire (go, "BeginDrag");
			for (int i = 0; i <= steps; i++) {
				EngineHost.SetMouse (top - new Vector3 (0, length * i / steps, 0));
				Fire (go, "Drag");
				if ((i + 1) * frames / steps > i * frames / steps || i == steps)
					EngineHost.Step ();
			}
			Fire (go, "EndDrag");
			Fire (go, "PointerUp");
			EngineHost.Step ();
		}

		public static string Describe (GameObject go)
		{
			Transform t = go.transform;
			string text = EngineHost.PathOf (go) + (go.activeInHierarchy ? " active" : " inactive") + " tag=" + go.tag +
				" pos=" + t.position + " local=" + t.localPosition + " scale=" + t.localScale + " rot=" + t.localEulerAngles.z.ToString ("F0");
			Image img = go.GetComponent<Image> ();
			if (img != null)
				text += " image=" + (img.enabled ? "on" : "off") + " sprite=" + img.sprite?.name + " fill=" + img.fillAmount.ToString ("F2") +
					" alpha=" + img.drawnAlpha.ToString ("F2") + " color=" + img.color;
			Text label = go.GetComponent<Text> ();
			if (label != null)
				text += " text=\"" + label.text + "\"" + (label.enabled ? "" : " (hidden)");
			Button button = go.GetComponent<Button> ();
			if (button != null)
				text += button.interactable ? " interactable" : " not-interactable";
			BoxCollider2D box = go.GetComponent<BoxCollider2D> ();
			if (box != null)
				text += " collider=" + (box.enabled ? "on" : "off");
			return text;
		}

		static void Tree (GameObject root)
		{
			foreach (GameObject go in root == null ? Game.Roots () : new [] { root })
				Print (go.transform, "");
		}

		static void Print (Transform t, string indent)
		{
			Say (indent + t.gameObject.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " [" +
				string.Join (", ", Game.ScriptsOf (t.gameObject)) + "]");
			for (int i = 0; i < t.childCount; i++)
				Print (t.GetChild (i), indent + "  ");
		}

		static void Load (string[] w)
		{
			if (w.Length > 2)
				Constans.GP_NO = int.Parse (w [2]);
			if (w.Length > 3)
				Constans.CHAR_NO = int.Parse (w [3]);
			EngineHost.LoadScene (w [1]);
		}
	}
}
