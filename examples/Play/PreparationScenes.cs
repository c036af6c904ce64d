// The host's part: level 1 ("Angina_CharN") and the surgery preparation of levels 2-5 ("SurgeryPreperation_N").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Play.Layout;

namespace Play
{
	/// <summary>The patient in the middle carries the tools' target colliders, 250 or more apart; the tray slots sit
	/// right, each tool waiting 500 right of its slot until SP_Manager.EnableTool slides it in. No way back from a
	/// target to the tray crosses another target, so a missed drop is never caught on its way back.</summary>
	public static class PreparationScenes
	{
		/// <summary>
		/// Builds the whole scene under a new canvas. character picks the patient's sprite and its
		/// file names, and angina picks level 1's tool set over the preparation set.
		/// </summary>
		public static void Build (int character, bool angina)
		{
			GameObject canvas = Make ("Canvas");
			var manager = Make ("SP_Manager", canvas).Add<SP_Manager> ();
			GameObject patient = Make ("Patient", canvas);
			Image body = patient.Img ();
			body.sprite = Resources.Load<Sprite> ("Patients/char_" + character);
			GameObject chest = Make ("Chest", patient, 0, 50);
			chest.Img ();
			chest.Add<HeartBeat_Animationn> (h => { h.chest_loc1 = "Chest/char_"; h.chest_loc2 = "_"; });
			GameObject eyes = Make ("EyesClosed", patient, 0, 300);
			eyes.Img (false);
			patient.Add<EyeCloseAnim> (e => { e.eyeClose = eyes; e.eyesLocation1 = "Eyes/char_"; e.eyesLocation2 = "_"; });

			GameObject bar = Make ("Bar", canvas, 261, 510);
			bar.Img ();
			// The load bar and the ECG beat start at fill 0.
			bar.Add<SP_Bar> ().bar_load = Empty (Make ("Load", bar));
			GameObject ecg = Make ("ECG", canvas, 400, 0);
			ecg.Img ();
			ecg.Add<SP_ECG> ().heart_beat = Empty (Make ("Beat", ecg));
			GameObject bpMachine = Make ("BPMachine", canvas, 300, 0);
			bpMachine.Img ();
			var machine = bpMachine.Add<SP_BPMachine> (b => b.bp_arrow = Make ("Arrow", bpMachine));
			machine.bp_arrow.Img ();
			// The arrow starts turned 180°.
			machine.bp_arrow.transform.localEulerAngles = new Vector3 (0, 0, 180);
			GameObject slowdown = Make ("SlowDown", canvas);
			slowdown.Img ();
			Hidden (Make ("Text", slowdown));
			slowdown.Add<SP_Slowdown> ();
			// The report exists only in the angina scene; otherwise it stays null and SP_BP
			// receives null.
			GameObject report = null;
			if (angina) {
				report = Hidden (Make ("Report", canvas));
				report.Tween<TweenScale> (Vector3.zero, Vector3.one);
			}

			var tools = new List<GameObject> ();
			var targets = new List<GameObject> ();
			GameObject tray = Make ("Tools", canvas, 700, 0);
			// Tools and targets are appended in call order, so index i in manager.tools and in
			// targets belong to the same tool.
			void Tool<T> (string name, string target, float x, float y, Action<T, GameObject, GameObject> set) where T : MonoBehaviour
			{
				GameObject slot = Make (name + "Slot", tray);
				// The tool waits 500 right of its slot.
				GameObject tool = Make (name, slot, 500, 0);
				tool.Img ();
				tool.Box (100, 100);
				tool.Pulse ();
				GameObject held = Make ("Held", tool, 0, 0, false);
				held.Img ();
				GameObject collider = Make (target, patient, x, y);
				collider.Box (100, 100);
				tools.Add (slot);
				targets.Add (collider);
				T script = tool.Add<T> ();
				// The setter runs before Drags, so every field is set before the drag wiring.
				set (script, collider, held);
				tool.Drags (script);
			}
			Tool<SP_Oxygen> ("Oxygen", "OxygenCollider", 0, 300, (s, c, held) => {
				s.oxygen_collider = c;
				Make ("Particles", s.gameObject).Particles ();
			});
			Tool<SP_Steth> ("Stethoscope", "StethCollider", 0, 0, (s, c, held) => s.steth_collider = c);
			// These two are wrapped in actions so the branches below can call them in different
			// orders: the angina scene adds the thermometer first, the other scene the blood
			// pressure cuff.
			Action therm = () => Tool<SP_Therm> ("Thermometer", "ThermCollider", -250, 200, (s, c, held) => s.ThermText = Make ("Reading", held).Label (""));
			Action bp = () => Tool<SP_BP> ("BloodPressure", "BPCollider", -250, -200, (s, c, held) => {
				s.bp_collider = c;
				s.report = report;
				machine.moving_bp = held.GetComponent<Image> ();
				machine.comp_bp = Make ("Pressed", held).Img (false);
				// Pressing and releasing the held cuff drive the BP machine.
				held.On ("PointerDown", machine.Press).On ("PointerUp", machine.Unpress);
			});
			if (angina) {
				therm ();
				bp ();
				GameObject popup = Make ("InjectionPopup", canvas, 0, 800);
				popup.Img ();
				Tool<SP_Injection> ("Injection", "InjectionCollider", 250, -350, (s, c, held) => {
					s.injection_popup = popup;
					s.piston = Make ("Piston", held, 0, -157);
					s.piston.Img ();
					s.medicine = Make ("Medicine", held);
					s.medicine.Img ();
					s.medicine.transform.localScale = new Vector3 (1, 0.8f, 1);
					held.On ("Click", s.InjectionClick);
					Hidden (Make ("Mark", c));
				});
				Tool<SP_Cloth> ("Cloth", "ClothCollider", 0, -300, (s, c, held) => {
					s.ch_img = body;
					Make ("Sheet", Make ("Covered", c, 0, 0, false)).Img ();
				});
			} else {
				bp ();
				therm ();
				Tool<SP_Sugar> ("Sugar", "sugarCollider", 250, -350, (s, c, held) => {
					s.sugarPopup = Make ("SugarPopup", canvas, 0, 980);
					s.sugarPopup.Img ();
					s.blood = Hidden (Make ("Blood", s.sugarPopup, 0, 100));
					s.blood.Tween<TweenScale> (Vector3.zero, Vector3.one, 0.3f);
					s.sugar_reading = Make ("Reading", s.sugarPopup, 0, -100).Label ("", false);
				});
			}
			manager.tools = tools.ToArray ();
			manager.hints = new GameObject [5];
			// Hint i is placed at target i's world position, for the first five targets.
			for (int i = 0; i < 5; i++) {
				Vector3 at = targets [i].transform.position;
				(manager.hints [i] = Make ("Hint" + i, canvas, at.x, at.y, false)).Img ();
			}
			manager.FinishParticles = Make ("FinishParticles", canvas).Particles ();
			manager.ToolEnableParticle = Make ("ToolEnableParticle", canvas).Particles ();
			if (angina) {
				manager.well_done = Hidden (Make ("WellDone", canvas));
				manager.stars = Make ("Stars", manager.well_done, 0, 150, false);
				manager.stars.Img ();
				GameObject done = Make ("Done", manager.well_done, 0, -150);
				done.Img ();
				Button doneButton = null;
				// doneButton is declared first so the click lambda can capture the very Button
				// that Btn returns.
				doneButton = done.Btn (() => manager.DoneClick (doneButton));
			}

			GameObject story = manager.story = Make ("NurseStory", canvas);
			GameObject trans = Make ("Trans", story);
			trans.Img ();
			GameObject nurse = Make ("Nurse", story, -500, 0);
			nurse.Img ();
			GameObject speech = Hidden (Make ("Speech", nurse, 200, 150));
			Text line = Make ("Line", speech).Label (angina ? "Our patient has chest pain. Let's check him!" : "Let's get our patient ready for surgery!");
			story.Add<NurseStory> (n => { n.nurse_loc = "Nurse/nurse_"; n.txtString = line; n.trans = trans; });
			Common (canvas.transform);
		}

		static Image Empty (GameObject go)
		{
			Image image = go.Img ();
			// The fill starts empty so the owning script can fill it in.
			image.fillAmount = 0;
			return image;
		}

		/// <summary>An image at scale 0, for what scripts scale in.</summary>
		static GameObject Hidden (GameObject go)
		{
			go.Img ();
			go.transform.localScale = Vector3.zero;
			return go;
		}
	}
}
