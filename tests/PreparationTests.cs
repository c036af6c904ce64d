/*
 * Plays the pre-surgery examinations of level 1 and of a preparation scene, one tool at a time.
 * Each tool is dragged onto its collider and held, and some tools then need spaced clicks. The
 * next tool is checked as movable only once the current one finishes. The step arrays hold each
 * tool's commands, with waits long enough for its animations. Level1 and Prep replay the first few
 * steps, so a test can start at the tool it checks. Level 1 runs oxygen, stethoscope, thermometer,
 * blood pressure, injection and cloth; the preparation scene checks blood pressure before the
 * thermometer, then sugar.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Level 1 ("Angina_Char1") and a surgery preparation level, played tool by tool.</summary>
	public class PreparationTests : Playing
	{
		/// <summary>
		/// Gives count pairs of a click and a 0.4 s pause. For example, Clicks(p, 2) is click p,
		/// wait 0.4, click p, wait 0.4. The too-fast tests instead send clicks with no pause
		/// between them.
		/// </summary>
		static string[] Clicks (string path, int count)
		{
			return Enumerable.Repeat (new [] { "click " + path, "wait 0.4" }, count).SelectMany (c => c).ToArray ();
		}

		// Each step ends once the next tool is enabled.
		static readonly string[] Oxygen = { "drag Oxygen OxygenCollider 2.6", "wait 4.5" };
		static readonly string[] Steth = { "drag Stethoscope StethCollider 2.6", "wait 7" };
		static readonly string[] Therm = { "drag Thermometer ThermCollider 0.2", "wait 13" };
		/// <summary>
		/// A 0.6 s settle, six spaced presses, then 1.6 s for the machine to leave.
		/// </summary>
		static readonly string[] BP = new [] { "drag BloodPressure BPCollider 0.2", "wait 0.6" }.Concat (Clicks ("BloodPressure/Held", 6)).Append ("wait 1.6").ToArray ();
		static readonly string[] Injection = new [] { "drag Injection InjectionCollider 0.2", "wait 0.5" }.Concat (Clicks ("Injection/Held", 5)).Append ("wait 2.5").ToArray ();
		/// <summary>
		/// On level 1, blood pressure needs 6 s more for the report, because the injection is
		/// enabled only after the report shrinks 5 s later.
		/// </summary>
		static readonly string[][] Level1Steps = { Oxygen, Steth, Therm, BP.Append ("wait 6").ToArray (), Injection };
		/// <summary>
		/// The preparation order puts blood pressure before the thermometer, so Prep(4) finishes
		/// all four tools.
		/// </summary>
		static readonly string[][] PrepSteps = { Oxygen, Steth, BP, Therm };

		/// <summary>Loads level 1, lets the nurse finish and plays the first tools.</summary>
		static void Level1 (int tools)
		{
			Load ("Angina_Char1", 1);
			// 9 s covers the nurse's entrance, speech and exit; the nurse test enables the oxygen
			// at 1 + 2 + 3 + 3 = 9 s.
			Do ("wait 9");
			foreach (string[] step in Level1Steps.Take (tools))
				Do (step);
		}

		static void Prep (int tools)
		{
			// The preparation scene is loaded at level 2.
			Load ("SurgeryPreperation_1", 2);
			Do ("wait 9");
			foreach (string[] step in PrepSteps.Take (tools))
				Do (step);
		}

		static bool Enabled (string tool)
		{
			// A tool counts as enabled by its tag alone, not by being active or visible.
			return Obj (tool).tag == "MoveToolTag";
		}

		static Vector3 At (string path)
		{
			return Obj (path).transform.localPosition;
		}

		static int Count (string line)
		{
			// Matches whole lines only, unlike Printed, so a sound counted here is not matched
			// inside longer lines.
			return EngineHost.Lines.Count (l => l == line);
		}

		[Fact]
		public void NurseComesTellsHerLineLeavesAndEnablesTheOxygenMask ()
		{
			// Timeline: at 1 s the nurse is offscreen with no text. At 3 s she is centered and the
			// speech is part typed. By 6 s the full line shows, and by 9 s she is gone and the
			// oxygen is enabled.
			Load ("Angina_Char1", 1);
			Text line = Get<Text> ("Speech/Line");
			Do ("wait 1");
			Assert.Equal ("", line.text);
			Assert.Equal (-500f, At ("Nurse").x);
			Assert.False (Enabled ("Oxygen"));
			Do ("wait 2");
			Assert.Equal (Vector3.zero, At ("Nurse"));
			Assert.Equal (0.8f, Obj ("Speech").transform.localScale.x, 3);
			Assert.InRange (line.text.Length, 1, 20);
			Do ("wait 3");
			Assert.Equal ("Our patient has chest pain. Let's check him!", line.text);
			Do ("wait 3");
			Assert.Equal (-500f, At ("Nurse").x);
			Assert.False (Get<Image> ("Trans").enabled);
			Assert.True (Enabled ("Oxygen"));
			Assert.Equal (0f, At ("Oxygen").x);
			NoErrors ();
		}

		[Fact]
		public void OxygenMaskHeldUntilTheBarIsFullThenStethoscope ()
		{
			Level1 (0);
			// Held 2.6 s, the bar fills to 1 with the mask still on the collider. In the next 4.5
			// s the mask returns to its slot and the bar slides to x 261.
			Do ("drag Oxygen OxygenCollider 2.6");
			Assert.Equal (1f, Get<Image> ("Bar/Load").fillAmount);
			Assert.Equal ("OxygenCollider", Obj ("Oxygen").transform.parent.name);
			Assert.True (Get<ParticleSystem> ("Oxygen/Particles").isPlaying);
			Assert.False (Enabled ("Stethoscope"));
			Do ("wait 4.5");
			Assert.Equal ("OxygenSlot", Obj ("Oxygen").transform.parent.name);
			Assert.False (Get<ParticleSystem> ("Oxygen/Particles").isPlaying);
			Assert.Equal (261f, At ("Bar").x);
			Assert.True (Enabled ("Stethoscope"));
			NoErrors ();
		}

		[Fact]
		public void StethoscopeShowsTheEcgThreeSweepsThenThermometerOnLevel1 ()
		{
			Level1 (1);
			// The ECG is up at 1.5 s and partly drawn at 3 s. By 7 s it has moved to x 400 and
			// reset to empty.
			Do ("drag Stethoscope StethCollider 2.6", "wait 1.5");
			Assert.Equal (0f, At ("ECG").x);
			Assert.True (Printed ("sound: play heartBeat"));
			Do ("wait 1.5");
			Assert.InRange (Get<Image> ("ECG/Beat").fillAmount, 0.05f, 1f);
			Do ("wait 4");
			Assert.Equal (400f, At ("ECG").x);
			Assert.Equal (0f, Get<Image> ("ECG/Beat").fillAmount);
			Assert.Equal ("StethoscopeSlot", Obj ("Stethoscope").transform.parent.name);
			Assert.True (Enabled ("Thermometer"));
			NoErrors ();
		}

		[Fact]
		public void BloodPressureSixSpacedPressesThenTheReportThenInjectionOnLevel1 ()
		{
			Level1 (3);
			Do ("drag BloodPressure BPCollider 0.2", "wait 0.6");
			Assert.Equal (0f, At ("BPMachine").x);
			// Five spaced presses bring the arrow back to 0 degrees and play five clicks. The
			// sixth sends the machine to x 300 and shows the report.
			Do (Clicks ("BloodPressure/Held", 5));
			Assert.Equal (0f, Obj ("Arrow").transform.localEulerAngles.z % 360f, 1);
			Assert.Equal (5, Count ("sound: play clickBP"));
			Do (Clicks ("BloodPressure/Held", 1));
			Do ("wait 1.6");
			Assert.Equal (300f, At ("BPMachine").x);
			Assert.Equal (Vector3.one, Obj ("Report").transform.localScale);
			Assert.False (Enabled ("Injection"));
			Do ("wait 5");
			Assert.Equal (Vector3.zero, Obj ("Report").transform.localScale);
			Assert.True (Enabled ("Injection"));
			NoErrors ();
		}

		[Fact]
		public void ThermometerCountsToItsReadingBlinksThenBloodPressureOnLevel1 ()
		{
			Level1 (2);
			Do ("drag Thermometer ThermCollider 0.2", "wait 1");
			Text reading = Get<Text> ("Thermometer/Held/Reading");
			// The reading counts up from 1 to 10 at 1 s to between 90 and 103 at 13.5 s.
			Assert.InRange (int.Parse (reading.text), 1, 10);
			Do ("wait 12.5");
			Assert.InRange (int.Parse (reading.text), 90, 103);
			Assert.True (reading.enabled);
			Assert.Equal ("ThermometerSlot", Obj ("Thermometer").transform.parent.name);
			Assert.Equal (0f, Obj ("Thermometer").transform.localEulerAngles.z % 360f, 1);
			Assert.True (Enabled ("BloodPressure"));
			NoErrors ();
		}

		[Fact]
		public void InjectionFiveSpacedClicksThenToolsGoBackAndTheClothComes ()
		{
			Level1 (4);
			Do ("drag Injection InjectionCollider 0.2", "wait 0.5");
			Assert.Equal (Vector3.zero, At ("InjectionPopup"));
			Assert.Equal (Vector3.one, Obj ("InjectionCollider/Mark").transform.localScale);
			Do (Clicks ("Injection/Held", 5));
			// From the reset values -157 and 0.8 checked in the too-fast test, five clicks raise
			// the piston by 80 and shrink the medicine by 0.32.
			Assert.Equal (-77f, At ("Piston").y, 3);
			Assert.Equal (0.48f, Obj ("Medicine").transform.localScale.y, 3);
			Do ("wait 2.5");
			Assert.Equal (800f, At ("InjectionPopup").y);
			// All five tool slots slide out to x 500, and the cloth is enabled at world x 700.
			foreach (string slot in new [] { "Oxygen", "Stethoscope", "Thermometer", "BloodPressure", "Injection" })
				Assert.Equal (500f, At (slot + "Slot").x);
			Assert.True (Enabled ("Cloth"));
			Assert.Equal (new Vector3 (700, 0, 0), Obj ("Cloth").transform.position);
			NoErrors ();
		}

		[Fact]
		public void SugarReadingThenTheAdThenHeartTransplant ()
		{
			// Prep(4) finishes every earlier tool, so sugar is next.
			Prep (4);
			Do ("drag Sugar sugarCollider 0.2", "wait 0.5");
			Assert.Equal (Vector3.zero, At ("SugarPopup"));
			Text reading = Get<Text> ("SugarPopup/Reading");
			Assert.True (reading.enabled);
			Do ("wait 2.5");
			Assert.Equal (Vector3.one, Obj ("Blood").transform.localScale);
			// About 22 s after the drop, the reading is between 160 and 199, the ad is logged, the
			// music stops and the scene changes.
			Do ("wait 19");
			Assert.InRange (int.Parse (reading.text), 160, 199);
			Assert.True (Printed ("ad: logScreen Level Complete Ad"));
			Assert.True (Printed ("sound: stop bgMusic"));
			Assert.Equal ("5_HeartTransplant", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void ClothCoversThePatientAndTwoSecondsLaterWellDone ()
		{
			Level1 (5);
			// The cover is immediate, while Well Done is still at scale 0 at 1.7 s and full by 2.2
			// s.
			Do ("drag Cloth ClothCollider 0.2");
			Assert.False (Obj ("Cloth").activeSelf);
			Assert.False (Get<Image> ("Patient").enabled);
			Assert.True (Obj ("ClothCollider/Covered").activeSelf);
			Do ("wait 1.7");
			Assert.Equal (Vector3.zero, Obj ("WellDone").transform.localScale);
			Do ("wait 0.5");
			Assert.Equal (Vector3.one, Obj ("WellDone").transform.localScale);
			Assert.True (Obj ("Stars").activeSelf);
			Assert.True (Printed ("sound: play goodJob"));
			NoErrors ();
		}

		[Fact]
		public void EyesBlinkEveryThreeSecondsAndTheChestBreathesByCharacter ()
		{
			Load ("Angina_Char3", 1, 3);
			var eyes = new List<string> ();
			var chest = new List<string> ();
			void Note (List<string> seen, string name)
			{
				if (seen.Count == 0 || seen [^1] != name)
					seen.Add (name);
			}
			// 180 samples at 0.02 s cover 3.6 s, enough to see the first blink and the start of
			// the second.
			for (int i = 0; i < 180; i++) {
				Do ("wait 0.02");
				Image e = Get<Image> ("EyesClosed");
				Note (eyes, e.enabled ? e.sprite.name : "open");
				Note (chest, Get<Image> ("Chest").sprite.name);
			}
			Assert.Equal (new [] { "open", "Eyes/char_3_1", "Eyes/char_3_2", "Eyes/char_3_1", "open", "Eyes/char_3_1", "Eyes/char_3_2" }, eyes);
			// Skip(1) drops the first recorded chest sprite, so the ten compared frames start at
			// frame 1.
			Assert.Equal (new [] { 1, 2, 3, 4, 5, 4, 3, 2, 1, 2 }.Select (n => "Chest/char_3_" + n), chest.Skip (1).Take (10));
			NoErrors ();
		}

		[Fact]
		public void SoundsPlayAndStopAsTheNurseAndOxygenGo ()
		{
			Level1 (1);
			// Level1(1) plays the nurse and the oxygen step, so these are the sounds from load up
			// to the stethoscope being enabled.
			Assert.Equal (new [] { "play bgMusic (loop)", "play popupWoosh", "play popupWoosh", "play toolBegin", "play oxygenMask (loop)",
				"stop oxygenMask", "play particles", "play toolBegin" },
				EngineHost.Lines.Where (l => l.StartsWith ("sound: ")).Select (l => l.Substring (7)));
		}

		[Fact]
		public void OxygenLeavingEarlyEmptiesTheBarAndTheNextHoldStartsAfresh ()
		{
			Level1 (0);
			// Held 1 s of the 2.6 s needed.
			Do ("drag Oxygen OxygenCollider 1", "wait 0.5");
			// Only the one bar step already started the frame before the mask left can land after the clearing.
			Assert.InRange (Get<Image> ("Bar/Load").fillAmount, 0f, 0.011f);
			// The bar goes back to x 261 and the oxygen stays movable, so the full step can be
			// replayed.
			Assert.Equal (261f, At ("Bar").x);
			Assert.True (Printed ("sound: stop oxygenMask"));
			Assert.True (Enabled ("Oxygen"));
			Assert.False (Enabled ("Stethoscope"));
			Do (Oxygen);
			Assert.True (Enabled ("Stethoscope"));
			NoErrors ();
		}

		[Fact]
		public void BloodPressurePressesTooFastShowSlowDownAndStartOver ()
		{
			// Prep(2) finishes oxygen and stethoscope, so blood pressure is next.
			Prep (2);
			Do ("drag BloodPressure BPCollider 0.2", "wait 0.6", "click BloodPressure/Held", "wait 0.4",
				"click BloodPressure/Held", "click BloodPressure/Held", "wait 0.3");
			Assert.True (Printed ("sound: play alarm"));
			Assert.Equal (Vector3.one, Obj ("SlowDown/Text").transform.localScale);
			// One spaced press and one too-fast press play clickBP; the other fast press plays
			// nothing.
			Assert.Equal (2, Count ("sound: play clickBP"));
			Do ("wait 0.4");
			// Five fresh presses leave the machine in place and a sixth sends it away, so the
			// earlier presses no longer count.
			Do (Clicks ("BloodPressure/Held", 5));
			Assert.Equal (0f, At ("BPMachine").x);
			Do (Clicks ("BloodPressure/Held", 1));
			Do ("wait 1.6");
			Assert.Equal (300f, At ("BPMachine").x);
			Assert.True (Enabled ("Thermometer"));
			Assert.Equal (Vector3.zero, Obj ("SlowDown/Text").transform.localScale);
			NoErrors ();
		}

		[Fact]
		public void InjectionClicksTooFastResetThePlunger ()
		{
			Level1 (4);
			Do ("drag Injection InjectionCollider 0.2", "wait 0.5", "click Injection/Held", "wait 0.4", "click Injection/Held",
				"click Injection/Held", "wait 0.1", "click Injection/Held", "wait 0.3");
			// The click during the 0.3 s reset is ignored: no second alarm, and the count starts afresh after it.
			Assert.Equal (1, Count ("sound: play alarm"));
			// The piston and medicine are back at their starting values.
			Assert.Equal (-157f, At ("Piston").y, 3);
			Assert.Equal (0.8f, Obj ("Medicine").transform.localScale.y, 3);
			Do (Clicks ("Injection/Held", 5));
			Do ("wait 2.5");
			Assert.True (Enabled ("Cloth"));
			NoErrors ();
		}

		[Fact]
		public void DropOnTheWrongTargetReturnsTheTool ()
		{
			Level1 (4);
			Do ("drag Injection StethCollider 0.3", "wait 0.3");
			// The injection dropped on the stethoscope collider returns to world x 700, visible,
			// unheld and still movable.
			Assert.Equal (new Vector3 (700, 0, 0), Obj ("Injection").transform.position);
			Assert.True (Get<Image> ("Injection").enabled);
			Assert.False (Obj ("Injection/Held").activeSelf || Obj ("Hint4").activeSelf);
			Assert.True (Enabled ("Injection"));
			Do (Injection);
			Assert.True (Enabled ("Cloth"));
			NoErrors ();
		}

		[Fact]
		public void Level1DoneUnlocksLevel2AndFadesBackToCharacterSelection ()
		{
			Level1 (5);
			Do ("drag Cloth ClothCollider 0.2", "wait 2.5", "click Done");
			// The Done button disables itself once clicked.
			Assert.False (Get<Button> ("Done").interactable);
			Assert.True (MyUtils.GetBool (MyConstants.LEVEL_2_UNLOCK));
			Assert.True (Printed ("ad: logScreen GP Ad Shown") && Printed ("ad: showAd 2"));
			Do ("wait 0.6");
			// Opaque at 0.6 s, in CharacterSelection by 0.8 s.
			Assert.True (Get<Image> ("Fade").drawnAlpha > 0.99f);
			Do ("wait 0.2");
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			Do ("wait 0.1", "click Char1", "wait 1.1");
			// After picking character 1, the saved unlock opens level 2.
			Assert.True (Get<Button> ("Level2").interactable);
			NoErrors ();
		}
	}
}
