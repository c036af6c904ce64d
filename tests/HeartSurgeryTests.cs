/*
 * Drives the heart surgery scene through its tool steps by passing command strings to Do, then
 * checks tags, local positions, fills, frames, printed lines, saved prefs and the current scene.
 * Level holds the steps in play order, each a name with its commands. PlayUpTo loads a level and
 * replays every step before a named one, so a test begins at that step, and Play then runs named
 * steps from the same table. L flattens strings and string arrays into one command list, Times
 * repeats a block with its index, and Sides and Handle build the jhilri and spreader-handle
 * sequences that the outgoing and returning steps share. Offered, HeartFrames and Width read the
 * state most tests check, and most tests end with NoErrors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The heart surgery scene "5_HeartTransplant", played with the example's commands.</summary>
	public class HeartSurgeryTests : Playing
	{
		/// <summary>
		/// Each part must be a string or a string array, and arrays are spliced in flat: L ("a",
		/// new [] { "b", "c" }, "d") gives a, b, c, d. Any other type fails the string cast with an
		/// InvalidCastException.
		/// </summary>
		static string[] L (params object[] parts)
		{
			return parts.SelectMany (p => p as string[] ?? new [] { (string)p }).ToArray ();
		}

		static string[] Times (int count, Func<int, string[]> each)
		{
			// Calls each for 0 to count - 1 and joins the results in that order, so the index can
			// name numbered targets: Times (2, i => L ("clip_slot" + i)) gives clip_slot0,
			// clip_slot1.
			return Enumerable.Range (0, count).SelectMany (each).ToArray ();
		}

		static string[] Sides (string spot, string wait)
		{
			// Left side, then right side of the spot, each dropped and then clicked at
			// jhilri_inpos, with 1.2 seconds between. The membranes and lungs steps and their
			// return steps all use this, each with its own final wait.
			return L ("drag tray_jhilri " + spot + "_left", "click jhilri_inpos", "wait 1.2", "drag tray_jhilri " + spot + "_right", "click jhilri_inpos", wait);
		}

		static string[] Handle (string wait)
		{
			// Five handle clicks 0.3 seconds apart, then the caller's wait. The spreader step
			// opens the chest with it and the closing step shuts it.
			return L (Times (5, i => L ("click handle", "wait 0.3")), wait);
		}

		/// <summary>Levels 4 and 5's steps in play order (level 4 opens the repair popup after the pipes); each ends once
		/// the next tool has slid in.</summary>
		static readonly (string step, string[] commands)[] Level = {
			("injection", L ("drag tray_injection InjectionCollider", Times (5, i => L ("click moving_injection", "wait 0.4")), "wait 1.6")),
			("marker", L ("drag tray_marker MarkerCollider", "stroke moving_marker MarkerCollider 300 150", "wait 2")),
			("knife", L ("drag tray_knife KnifeCollider", "stroke moving_knife KnifeCollider 400 170", "wait 1.5")),
			("tissue", L (Times (20, i => L ("stroke tray_tissue knife_blood")), "wait 1.5")),
			("spreader", L ("drag tray_strecher StrecherCollider", Handle ("wait 1"))),
			("membranes", Sides ("JhilriCollider", "wait 2")),
			("lungs", Sides ("LungCollider", "wait 2")),
			("clips", L (Times (11, i => L ("drag tray_clips clip_slot" + i + " 0.1")), "wait 1.5")),
			("pliers", L (Times (11, i => L ("drag tray_pliers plier_point" + i + " 0.1", "wait 1.2")), "wait 1.6")),
			("ribs", L ("drag Skeleton Handtray 0.1", "wait 1.8")),
			("veins", L (Times (4, i => L ("drag tray_scissor vein" + i + " 0.1", "wait 1.4")), "wait 1.6")),
			("lift", L ("drag tray_tongs TongCollider 0.2", "wait 1.1", "drag tray_tongs Handtray 0.2", "wait 2.5")),
			("pipes", L (Times (4, i => L ("drag " + (i + 1) + " pipe_socket" + i + " 0.1", "wait 0.4")), "wait 1")),
			("vein stitches", L (Times (4, i => L ("drag tray_sew sew_vein" + i + " 0.1", "wait 0.6")), "wait 2.3")),
			("massage", L ("drag tray_tongs TongMassageCollider 0.2", "wait 6.5")),
			("pipes off", L ("click 1", "click 2", "click 3", "click 4", "wait 1.5")),
			("lungs back", Sides ("LungBack", "wait 3")),
			("ribs back", L ("drag Skeleton SkeletonCut 0.1", "wait 1.8")),
			("membranes back", Sides ("JhilriBack", "wait 2")),
			("closing", Handle ("wait 1.5")),
			("stitches", L (Times (7, i => L ("drag tray_stitchsew sew_cut" + i + " 0.1", "wait 0.6")), "wait 1.5")),
			("medicine", L ("drag tray_medicine MedicineCollider", "wait 3")),
			("bandage", L (Times (7, i => L ("drag tray_bandage wound" + i + " 0.1", "wait 2.1")), "wait 2.5")),
		};

		/// <summary>Loads the level and plays the steps before the named one (all of them for null).</summary>
		static void PlayUpTo (string step, int level = 5)
		{
			// The level number goes only to Load; the step list stays the same, so tests on levels
			// 2 to 4 replay the same commands up to the step they start at.
			Load ("5_HeartTransplant", level);
			Do ("wait 1");
			// TakeWhile stops before the first step with the given name, so null, or any name not
			// in Level, plays all 23 steps.
			foreach (var s in Level.TakeWhile (s => s.step != step))
				Do (s.commands);
		}

		/// <summary>Loads the level and opens its well-done popup, as the last bandage does.</summary>
		static void Finished (int level)
		{
			Load ("5_HeartTransplant", level);
			Do ("wait 1");
			// Opens the popup straight after loading, so no tool step is played; the tests that
			// use this look only at what follows Done.
			Get<HS_Tools> ("ToolManager").ShowWellDonePopup ();
			Do ("wait 0.4");
		}

		static void Play (params string[] steps)
		{
			foreach (string step in steps)
				Do (Level.First (s => s.step == step).commands);
		}

		static HS_PopupManager Popups { get { return Get<HS_PopupManager> ("PopupManager"); } }

		/// <summary>The slot of the tool offered last: EnableTool draws it above the others.</summary>
		static string Offered ()
		{
			Transform tray = Obj ("Tray").transform;
			// With an empty Tray the index is -1 and GetChild throws.
			return tray.GetChild (tray.childCount - 1).name;
		}

		static string HeartFrame ()
		{
			return Get<Image> ("Heart").sprite.name;
		}

		/// <summary>The heart's frames over a beat: more than one while it beats.</summary>
		static int HeartFrames ()
		{
			// Samples the sprite six times, 0.1 seconds apart, and counts distinct names, so 1
			// means the same frame for 0.6 seconds. Each call moves the game clock 0.6 seconds on,
			// and later waits in a test add to that.
			return Enumerable.Range (0, 6).Select (i => { Do ("wait 0.1"); return HeartFrame (); }).Distinct ().Count ();
		}

		static float Width (string path)
		{
			// Throws InvalidCastException when the object's transform is a plain Transform rather
			// than a RectTransform.
			return ((RectTransform)Obj (path).transform).sizeDelta.x;
		}

		static void Near (float expected, float actual)
		{
			Assert.InRange (actual, expected - 0.01f, expected + 0.01f);
		}

		[Fact]
		public void InjectionFiveSpacedPressesOfferTheMarkerAndStartTheTimer ()
		{
			// Positions are local, so Vector3.zero means the marker tray sits on its slot while
			// the injection tray has moved out to x 500. The timer bar arrives about half a second
			// after the step ends, and on level 5 it reads 03 : 39 some 1.7 seconds later.
			PlayUpTo ("marker");
			Assert.Equal ("MoveToolTag", Obj ("tray_marker").tag);
			Assert.Equal (Vector3.zero, Obj ("tray_marker").transform.localPosition);
			Assert.Equal (new Vector3 (500, 0, 0), Obj ("tray_injection").transform.localPosition);
			Do ("wait 0.5");
			Assert.Equal (Vector3.zero, Obj ("Timer").transform.localPosition);
			Assert.Equal ("00 : 00", Get<Text> ("timer_text").text);
			Do ("wait 1.7");
			Assert.Equal ("03 : 39", Get<Text> ("timer_text").text);
			NoErrors ();
		}

		[Fact]
		public void MarkerStrokesFillTheLineThenOfferTheKnife ()
		{
			PlayUpTo ("marker");
			// Two strokes over the same collider add to one fill. The first leaves markerline at
			// about 0.7, and the second, followed by a 2 second wait, completes it and hands over
			// to the knife.
			Do ("drag tray_marker MarkerCollider", "stroke moving_marker MarkerCollider 200 100");
			Assert.InRange (Get<Image> ("markerline").fillAmount, 0.69f, 0.71f);
			Do ("stroke moving_marker MarkerCollider 200 50", "wait 2");
			Assert.Equal (1f, Get<Image> ("markerline").fillAmount);
			Assert.Equal ("MoveToolTag", Obj ("tray_knife").tag);
			Assert.Equal ("slot_knife", Offered ());
			NoErrors ();
		}

		[Fact]
		public void KnifeStrokesFillTheBloodAndTheCutThenOfferTheTissue ()
		{
			PlayUpTo ("knife");
			Play ("knife");
			// This is the stroke that Level's knife step uses. It must fill knife_blood fully and
			// knife_cut to about 0.9 without printing Slow Down, unlike the stroke in
			// KnifeStrokeTooFastShowsTheSlowDownPopupAndPausesTheKnife.
			Assert.True (Get<Image> ("knife_blood").enabled);
			Assert.Equal (1f, Get<Image> ("knife_blood").fillAmount);
			Assert.InRange (Get<Image> ("knife_cut").fillAmount, 0.89f, 0.91f);
			Assert.False (Printed ("Slow Down"));
			Assert.Equal ("slot_tissue", Offered ());
			NoErrors ();
		}

		[Fact]
		public void TissueWipesFadeTheBloodIntoTheTissueThenOfferTheSpreader ()
		{
			PlayUpTo ("tissue");
			// Nineteen wipes are one short, because the message comes only with the twentieth. The
			// 1.5 second wait then lets the blood fade to alpha 0 and the tissue come up to about
			// 1.
			Do (Times (19, i => L ("stroke tray_tissue knife_blood")));
			Assert.False (Printed ("Blood wiped out!"));
			Do ("stroke tray_tissue knife_blood", "wait 1.5");
			Assert.True (Printed ("Blood wiped out!"));
			Assert.True (Get<Image> ("knife_blood").color.a <= 0);
			Near (1f, Get<Image> ("bloody_tissue").color.a);
			Assert.Equal ("slot_strecher", Offered ());
			NoErrors ();
		}

		// The spreader's closing: SpreaderClosesOnceTheLungsRibsAndMembranesAreBack
		[Fact]
		public void SpreaderFiveHandleClicksOpenTheChestThenOfferTheJhilri ()
		{
			PlayUpTo ("spreader");
			// Two clicks with no wait between leave the wound one step of 120.6 wider than its
			// base of 100. After the remaining clicks, five steps give 100 + 5 × 120.6 = 703.
			Do ("drag tray_strecher StrecherCollider", "click handle", "click handle");
			Near (100 + 120.6f, Width ("open_wound"));
			Do (L ("wait 0.3", Times (4, i => L ("click handle", "wait 0.3")), "wait 1"));
			Near (100 + 603, Width ("open_wound"));
			Near (200 + 384, Width ("yellow_heart"));
			Assert.Equal ("Untagged", Obj ("handle").tag);
			Assert.Equal ("MoveToolTag", Obj ("tray_jhilri").tag);
			Assert.Equal ("slot_jhilri", Offered ());
			NoErrors ();
		}

		// Lungs and membranes back: SpreaderClosesOnceTheLungsRibsAndMembranesAreBack
		[Fact]
		public void JhilriTakesBothMembranesThenBothLungsOutThenTheClipsCome ()
		{
			PlayUpTo ("membranes");
			Play ("membranes");
			Assert.True (Printed ("Remove Right Jhilri") && Printed ("Remove Left Jhilri"));
			// The jhilri stays MoveToolTag after the membranes because the same tool takes the
			// lungs out next; it turns Untagged only after the lungs.
			Assert.True (Obj ("LungColliders").activeSelf);
			Assert.Equal ("MoveToolTag", Obj ("tray_jhilri").tag);
			Play ("lungs");
			Assert.Equal (new Vector3 (-300, 50, 0), Obj ("lung_left").transform.localPosition);
			Assert.True (Obj ("LungBacks").activeSelf);
			Assert.Equal ("Untagged", Obj ("tray_jhilri").tag);
			Assert.Equal ("slot_clips", Offered ());
			// On level 5 the lungs step goes straight on to the clips, whereas levels 2 and 3 open
			// a popup at this point
			// (LungsOutOpenTheLevelsPopupWhoseCloseBringsAFreshHeartAndToolFive).
			Assert.False (Popups.heartblock_popup.activeSelf);
			NoErrors ();
		}

		[Fact]
		public void ElevenClipsFillTheirSlotsThenThePliersCome ()
		{
			PlayUpTo ("clips");
			Play ("clips");
			// Counts printed lines equal to "clip collision", so each of the 11 drops must report
			// exactly once.
			Assert.Equal (11, EngineHost.Lines.Count (l => l == "clip collision"));
			Assert.All (Enumerable.Range (0, 11), i => Assert.True (Get<Image> ("clip_slot" + i + "_done").enabled));
			Assert.Equal ("Untagged", Obj ("tray_clips").tag);
			Assert.Equal ("SkeletonParent", Obj ("PlierColliders").transform.parent.name);
			Assert.Equal ("slot_pliers", Offered ());
			Assert.Equal ("MoveToolTag", Obj ("tray_pliers").tag);
			NoErrors ();
		}

		// The ribs back, tool 10: SpreaderClosesOnceTheLungsRibsAndMembranesAreBack
		[Fact]
		public void PliersCutElevenRibsWhichGoOntoTheTrayThenTheScissorComes ()
		{
			PlayUpTo ("pliers");
			Play ("pliers");
			Assert.All (Enumerable.Range (0, 11), i => Assert.True (Obj ("plier_point" + i + "_done").activeSelf));
			// After the eleventh cut the skeleton itself becomes draggable and Handtray comes to x
			// -800. Dropping the ribs on it sends Handtray back to -1100, and 3.2 seconds later
			// Skeleton is hidden.
			Assert.Equal ("MoveToolTag", Obj ("Skeleton").tag);
			Assert.Equal (new Vector3 (-800, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal (500, Obj ("tray_pliers").transform.localPosition.x);
			Play ("ribs");
			Assert.Equal ("Handtray", Obj ("Skeleton").transform.parent.name);
			Assert.False (Obj ("PlierColliders").activeSelf);
			Assert.Equal (new Vector3 (-1100, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("slot_scissor", Offered ());
			Assert.Equal ("MoveToolTag", Obj ("tray_scissor").tag);
			Do ("wait 3.2");
			Assert.False (Obj ("Skeleton").activeSelf);
			NoErrors ();
		}

		[Fact]
		public void TongsLiftTheHeartOntoTheTrayThenTheirMassageMakesItBeatAndFreesThePipes ()
		{
			PlayUpTo ("lift");
			// While carried, Heart is a child of tray_tongs, so its world position follows the
			// tongs. A second after the drop it belongs to Handtray.
			Do ("drag tray_tongs TongCollider 0.2", "wait 1.1");
			Assert.Equal ("tray_tongs", Obj ("Heart").transform.parent.name);
			Assert.Equal (new Vector3 (-800, -200, 0), Obj ("Handtray").transform.localPosition);
			Do ("drag tray_tongs Handtray 0.2", "wait 2.5");
			Assert.True (Printed ("Tong Tray Collision"));
			Assert.Equal (new Vector3 (600, 100, 0), Obj ("HeartMachine").transform.localPosition);
			Assert.True (Get<Image> ("1").enabled);
			Do ("wait 1");
			Assert.Equal ("Handtray", Obj ("Heart").transform.parent.name);
			Assert.Equal (new Vector3 (-1100, -200, 0), Obj ("Handtray").transform.localPosition);
			Play ("pipes", "vein stitches");
			Assert.Equal ("slot_tongs", Offered ());
			// One distinct frame over 0.6 seconds: the heart is still before the massage.
			Assert.Equal (1, HeartFrames ());
			Do ("drag tray_tongs TongMassageCollider 0.2", "wait 3");
			Assert.True (Printed ("Tong Massasge Collision"));
			Assert.True (HeartFrames () > 1);
			Assert.True (Printed ("sound: play heartBeat"));
			Assert.Equal ("Untagged", Obj ("1").tag);
			// HeartFrames moved the clock 0.6 seconds, so the pipe checks after this wait land 3 +
			// 0.6 + 3 = 6.6 seconds after the massage drop, past the 6.5 seconds the massage step
			// waits.
			Do ("wait 3");
			Assert.All (Enumerable.Range (1, 4), n => Assert.Equal ("ClickToolTag", Obj (n.ToString ()).tag));
			Assert.All (Enumerable.Range (1, 4), n => Assert.True (Obj (n + "/pipe_click_hint").activeSelf));
			Assert.Equal (500, Obj ("tray_tongs").transform.localPosition.x);
			NoErrors ();
		}

		// Pipes clicked before the massage stay
		[Fact]
		public void PipesOnTheirSocketsRunTheMachineAndClickedOffOfferToolNine ()
		{
			PlayUpTo ("pipes");
			Play ("pipes");
			// Four drops must give exactly four Pipe Collision lines, and from here on the heart
			// shows a fresh_heart frame.
			Assert.Equal (4, EngineHost.Lines.Count (l => l == "Pipe Collision"));
			Assert.StartsWith ("Zoom_Gameplay/Heart/fresh_heart_", HeartFrame ());
			Assert.True (Get<Image> ("machine_beat").enabled);
			Assert.Equal (new Vector3 (-800, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("slot_sew", Offered ());
			// A pipe clicked now, before the massage, keeps its socket and pipe_no stays 0. After
			// the massage, the four clicks of pipes off count it up to 4 and move the pipes onto
			// HeartMachine.
			Do ("click 1", "wait 0.5");
			Assert.Equal (0, Get<HS_Pipes> ("Pipes").pipe_no);
			Assert.Equal ("pipe_socket0", Obj ("1").transform.parent.name);
			Play ("vein stitches", "massage", "pipes off");
			Assert.Equal (4, Get<HS_Pipes> ("Pipes").pipe_no);
			Assert.Equal ("HeartMachine", Obj ("4").transform.parent.name);
			Assert.Equal (new Vector3 (1100, 100, 0), Obj ("HeartMachine").transform.localPosition);
			Assert.Equal ("slot_jhilri", Offered ());
			Assert.Equal ("MoveToolTag", Obj ("tray_jhilri").tag);
			NoErrors ();
		}

		[Fact]
		public void ScissorCutsFourVeinsStopsTheHeartThenOffersTheTongs ()
		{
			PlayUpTo ("veins");
			// The heart beats while the veins are intact; after the four cuts it holds the single
			// frame heart_1.
			Assert.True (HeartFrames () > 1);
			Play ("veins");
			Assert.All (Enumerable.Range (0, 4), i => Assert.True (Get<Image> ("vein" + i + "_done").enabled));
			Assert.Equal ("Heart", Obj ("ScissorVeins").transform.parent.name);
			Assert.Equal (1, HeartFrames ());
			Assert.Equal ("Zoom_Gameplay/Heart/heart_1", HeartFrame ());
			Assert.Equal ("slot_tongs", Offered ());
			Assert.Equal ("MoveToolTag", Obj ("tray_tongs").tag);
			NoErrors ();
		}

		// The seven wound stitches, tool 12: SpreaderClosesOnceTheLungsRibsAndMembranesAreBack
		[Fact]
		public void FourVeinStitchesSewTheFreshHeartThenOfferTheTongs ()
		{
			PlayUpTo ("vein stitches");
			Play ("vein stitches");
			Assert.All (Enumerable.Range (0, 4), i => Assert.True (Obj ("sew_vein" + i + "_done").activeSelf));
			Assert.Equal ("Heart", Obj ("SewVeins").transform.parent.name);
			// Sewing the veins sets to 1 the turn of the HS_Sew on tray_stitchsew, which is the
			// tool of the later wound stitches.
			Assert.Equal (1, Get<HS_Sew> ("tray_stitchsew").turn);
			Assert.Equal (500, Obj ("tray_sew").transform.localPosition.x);
			Assert.Equal ("slot_tongs", Offered ());
			Assert.Equal ("MoveToolTag", Obj ("tray_tongs").tag);
			NoErrors ();
		}

		[Fact]
		public void MedicinePoursThenOffersTheBandageAndItsWounds ()
		{
			PlayUpTo ("medicine");
			// The bandage colliders stay off until the medicine has poured. drawnAlpha is read
			// because CrossFadeAlpha changes the drawn alpha and leaves color.a unchanged.
			Assert.False (Obj ("BandageColliders").activeSelf);
			Do ("drag tray_medicine MedicineCollider", "wait 1");
			Assert.True (Printed ("Medicine Animation"));
			Assert.True (Get<Image> ("medicine").drawnAlpha > 0.3f);
			Do ("wait 2");
			Assert.True (Obj ("BandageColliders").activeSelf);
			Assert.Equal ("slot_bandage", Offered ());
			NoErrors ();
		}

		[Fact]
		public void SevenBandagesShowTheWellDonePopupAndTakeTheTimerBack ()
		{
			PlayUpTo ("bandage");
			// After six bandages the well-done popup is still at scale zero. Only the seventh,
			// given 4.5 seconds, brings it to full size along with the stars, the good-job sound
			// and the timer bar back at y 200.
			Do (Times (6, i => L ("drag tray_bandage wound" + i + " 0.1", "wait 2.1")));
			Assert.Equal (Vector3.zero, Obj ("WellDone").transform.localScale);
			Do ("drag tray_bandage wound6 0.1", "wait 4.5");
			Assert.All (Enumerable.Range (0, 7), i => Assert.Equal (1f, Get<Image> ("wound" + i).fillAmount));
			Assert.Equal (Vector3.one, Obj ("WellDone").transform.localScale);
			Assert.True (Obj ("Stars").activeSelf);
			Assert.True (Printed ("sound: play goodJob"));
			Assert.Equal (new Vector3 (0, 200, 0), Obj ("Timer").transform.localPosition);
			NoErrors ();
		}

		// Level 5's rule: the whole level, then Done goes straight back
		[Fact]
		public void LevelFiveFinishedDoneGoesBackToCharacterSelection ()
		{
			// PlayUpTo (null) plays every step on level 5. Done turns non-interactable at once and
			// the ad line is printed; 0.7 seconds later the scene changes without any level_ key
			// being saved.
			PlayUpTo (null);
			Assert.Equal (Vector3.one, Obj ("WellDone").transform.localScale);
			Do ("click Done");
			Assert.False (Get<Button> ("Done").interactable);
			Assert.True (Printed ("ad: showAd 2"));
			Do ("wait 0.7");
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			Assert.DoesNotContain (EngineHost.SavedPrefs.Keys, k => k.StartsWith ("level_"));
			NoErrors ();
		}

		[Fact]
		public void GiftPopsInAndAClickStopsTheMusicAndGoesBack ()
		{
			// A first finish on level 3: at 0.6 seconds the gift's scale lies between 1 and 1.1,
			// and its click stops the music and queues GiftAnimation once. The scene changes
			// between 3.6 and 3.8 seconds after that click.
			Finished (3);
			Do ("click Done", "wait 0.6");
			Assert.True (Obj ("Gift").activeSelf);
			Assert.InRange (Obj ("Gift").transform.localScale.x, 1f, 1.1f);
			Assert.True (Get<TweenScale> ("Gift").enabled);
			Do ("click Gift");
			Assert.True (Printed ("sound: stop bgMusic"));
			Assert.True (Get<TweenPosition> ("reward_text").enabled);
			Assert.Equal ("GiftAnimation", Get<Animation> ("gift_animation").queued.Single ());
			Do ("wait 3.6");
			Assert.Equal ("5_HeartTransplant", EngineHost.CurrentScene);
			Do ("wait 0.2");
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void TimerRunsOutIntoTheGameOverPanel ()
		{
			// PlayUpTo plays the injection step first, so the 201 second wait ends with 00 : 01
			// still showing on level 3. Another 1.5 seconds reach 00 : 00, the restart line and
			// the full-size game-over panel.
			PlayUpTo ("marker", 3);
			Do ("wait 201");
			Assert.Equal ("00 : 01", Get<Text> ("timer_text").text);
			Assert.Equal (Vector3.zero, Obj ("GameOverPanel").transform.localScale);
			Do ("wait 1.5");
			Assert.Equal ("00 : 00", Get<Text> ("timer_text").text);
			Assert.True (Printed ("Level Restart"));
			Assert.Equal (Vector3.one, Obj ("GameOverPanel").transform.localScale);
			NoErrors ();
		}

		[Fact]
		public void LevelTwoKeepsTheTimerBarAway ()
		{
			// On level 2 the bar stays at y 200, the position level 5 sends it back to on
			// finishing, and the text stays at 00 : 00.
			PlayUpTo ("marker", 2);
			Do ("wait 4");
			Assert.Equal (new Vector3 (0, 200, 0), Obj ("Timer").transform.localPosition);
			Assert.Equal ("00 : 00", Get<Text> ("timer_text").text);
			NoErrors ();
		}

		[Fact]
		public void InjectionPressedTooFastShowsTheSlowDownPopupAndStartsOver ()
		{
			Load ("5_HeartTransplant", 5);
			// Two presses with no wait between trip the alarm, after which the piston is at y -127
			// and the count starts over. Four spaced presses are then not enough, and only the
			// fifth, given 1.6 seconds, offers the marker.
			Do ("wait 1", "drag tray_injection InjectionCollider", "click moving_injection", "click moving_injection");
			Assert.True (Printed ("sound: play alarm"));
			Do ("wait 0.5");
			Assert.Equal (-127f, Obj ("piston").transform.localPosition.y);
			Assert.Equal (Vector3.one, Obj ("slowdown_text").transform.localScale);
			Do (Times (4, i => L ("click moving_injection", "wait 0.4")));
			Assert.NotEqual ("slot_marker", Offered ());
			Do ("click moving_injection", "wait 1.6");
			Assert.Equal ("slot_marker", Offered ());
			NoErrors ();
		}

		[Fact]
		public void KnifeStrokeTooFastShowsTheSlowDownPopupAndPausesTheKnife ()
		{
			PlayUpTo ("knife");
			// This stroke, unlike the knife step's 400 170 one, prints Slow Down and leaves
			// moving_knife Untagged. A stroke made during that pause fills no blood, and after 1.5
			// seconds more the normal stroke fills it fully.
			Do ("drag tray_knife KnifeCollider", "stroke moving_knife KnifeCollider 200 2 20");
			Assert.True (Printed ("Slow Down"));
			Assert.Equal ("Untagged", Obj ("moving_knife").tag);
			Do ("stroke moving_knife KnifeCollider", "wait 0.5");
			Assert.InRange (Get<Image> ("knife_blood").fillAmount, 0f, 0.01f);
			Assert.Equal (Vector3.one, Obj ("slowdown_text").transform.localScale);
			Do ("wait 1.5", "stroke moving_knife KnifeCollider 400 170", "wait 1.5");
			Assert.Equal (1f, Get<Image> ("knife_blood").fillAmount);
			Assert.Equal ("slot_tissue", Offered ());
			NoErrors ();
		}

		[Fact]
		public void ADropThatMissesReturnsTheToolToTheTray ()
		{
			PlayUpTo ("marker");
			// Dropping the marker on the knife's collider misses. Within 0.3 seconds the tray is
			// back under slot_marker at its origin with nothing drawn, and the step can then be
			// played as usual.
			Do ("drag tray_marker KnifeCollider", "wait 0.3");
			Assert.Equal (Vector3.zero, Obj ("tray_marker").transform.localPosition);
			Assert.Equal ("slot_marker", Obj ("tray_marker").transform.parent.name);
			Assert.False (Obj ("moving_marker").activeSelf);
			Assert.Equal (0f, Get<Image> ("markerline").fillAmount);
			Play ("marker");
			Assert.Equal (1f, Get<Image> ("markerline").fillAmount);
			NoErrors ();
		}

		[Fact]
		public void SpreaderClosesOnceTheLungsRibsAndMembranesAreBackThenTheWoundIsStitched ()
		{
			// Each return step hands over to the next. After lungs back the jhilri turns Untagged
			// and the skeleton becomes draggable; after ribs back the jhilri is MoveToolTag again
			// at its slot; after membranes back the handle becomes clickable with its hint.
			// Closing then brings open_wound back to its base width of 100.
			PlayUpTo ("lungs back");
			Play ("lungs back");
			Assert.True (Obj ("JhilriBacks").activeSelf);
			Assert.Equal ("MoveToolTag", Obj ("Skeleton").tag);
			Assert.Equal (new Vector3 (-800, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("Untagged", Obj ("tray_jhilri").tag);
			Play ("ribs back");
			Assert.True (Printed ("Skeleton Back Collision"));
			Assert.Equal ("SkeletonCut", Obj ("Skeleton").transform.parent.name);
			Assert.True (Obj ("PlierColliders").activeSelf);
			Assert.Equal (new Vector3 (-1100, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("MoveToolTag", Obj ("tray_jhilri").tag);
			Assert.Equal (Vector3.zero, Obj ("tray_jhilri").transform.localPosition);
			Play ("membranes back");
			Assert.Equal ("ClickToolTag", Obj ("handle").tag);
			Assert.True (Obj ("handle_hint").activeSelf);
			Play ("closing");
			Near (100, Width ("open_wound"));
			Assert.Equal (800, Obj ("tray_strecher").transform.localPosition.x);
			Assert.Equal ("slot_stitchsew", Offered ());
			Play ("stitches");
			Assert.All (Enumerable.Range (0, 7), i => Assert.True (Obj ("sew_cut" + i + "_done").activeSelf));
			Assert.Equal ("slot_medicine", Offered ());
			NoErrors ();
		}

		[Theory]
		[InlineData (2, "level_3_unlock")]
		[InlineData (3, "level_4_unlock")]
		[InlineData (4, "level_5_unlock")]
		public void FirstFinishOfLevelsTwoToFourSavesTheNextAndShowsTheGiftLaterFinishesGoBack (int level, string saved)
		{
			// The first Done of a level saves the next level's unlock and shows the gift instead
			// of the stars. The second Finished in the same test is a later finish, whose Done
			// returns to CharacterSelection.
			Finished (level);
			Do ("click Done", "wait 1");
			Assert.Equal (1, EngineHost.SavedPrefs [saved]);
			Assert.True (Obj ("Gift").activeSelf);
			Assert.False (Obj ("Stars").activeSelf);
			Assert.Equal ("5_HeartTransplant", EngineHost.CurrentScene);
			Finished (level);
			Do ("click Done", "wait 0.7");
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void VideoAfterTheTimeRunsOutGivesSixtySecondsMore ()
		{
			PlayUpTo ("marker", 3);
			// Waiting 203 seconds runs the level 3 timer out and gives the panel time to appear.
			// The rewarded video sets 60 seconds and a full bar, and a second later the timer is
			// counting down again.
			Do ("wait 203", "click WatchVideo", "wait 0.3");
			Assert.True (Printed ("ad: rewarded video watched"));
			Assert.Equal ("01 : 00", Get<Text> ("timer_text").text);
			Assert.Equal (1f, Get<Image> ("timer_fill").fillAmount);
			Assert.Equal (Vector3.zero, Obj ("GameOverPanel").transform.localScale);
			Do ("wait 1");
			Assert.Equal ("00 : 59", Get<Text> ("timer_text").text);
			NoErrors ();
		}

		[Fact]
		public void CancelAfterTheTimeRunsOutShowsTheGameOverPopupAndHomeGoesBack ()
		{
			PlayUpTo ("marker", 3);
			// Cancel takes the panel away and shows Home with the game-over text at full size, and
			// Home returns to CharacterSelection within 0.7 seconds.
			Do ("wait 203", "click Cancel", "wait 0.6");
			Assert.Equal (Vector3.zero, Obj ("GameOverPanel").transform.localScale);
			Assert.True (Obj ("Home").activeSelf);
			Assert.Equal (Vector3.one, Obj ("gameover_text").transform.localScale);
			Do ("click Home", "wait 0.7");
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Theory]
		[InlineData (2)]
		[InlineData (3)]
		public void LungsOutOpenTheLevelsPopupWhoseCloseBringsAFreshHeartAndToolFive (int level)
		{
			// On levels 2 and 3 the lungs step leaves the clips tray Untagged and opens the
			// level's popup a second later. Once the popup is closed, 6 seconds on the heart is
			// fresh and beating, and the jhilri is offered again for the return steps.
			PlayUpTo ("lungs", level);
			Play ("lungs");
			Assert.Equal ("Untagged", Obj ("tray_clips").tag);
			Do ("wait 1");
			GameObject popup = level == 2 ? Popups.heartblock_popup : Popups.heartAorta_popup;
			Assert.True (popup.activeSelf);
			// The popup's own last step starts this by name (HB_Artery, VALVE_Tools); its play is OperationPopups' part.
			Popups.StartCoroutine (level == 2 ? "CloseHeartBlockPopup" : "CloseHeartAorta");
			Do ("wait 6");
			Assert.False (popup.activeSelf);
			Assert.StartsWith ("Zoom_Gameplay/Heart/fresh_heart_", HeartFrame ());
			Assert.True (HeartFrames () > 1);
			Assert.Equal (1, Get<HS_Sew> ("tray_stitchsew").turn);
			Assert.Equal ("MoveToolTag", Obj ("tray_jhilri").tag);
			Play ("lungs back");
			Assert.True (Printed ("Bring right Lung"));
			// The ribs were never cut here: they settle back in their place at once.
			Assert.True (Printed ("Skeleton Back Collision"));
			Assert.Equal ("slot_jhilri", Offered ());
		}

		[Fact]
		public void LevelFoursLastPipeOpensTheRepairPopupWhoseCloseBringsTheTrayAndTheVeinNeedle ()
		{
			// On level 4 the last pipe opens the three repair popup parts and puts Handtray away
			// at -1100, with tray_sew Untagged. Two seconds after CloseHeartRepair the parts are
			// hidden, Handtray is back at -800 and the vein needle is offered.
			PlayUpTo ("pipes", 4);
			Play ("pipes");
			Do ("wait 1");
			Assert.True (Popups.heartrepair_1.activeSelf && Popups.heartrepair_2.activeSelf && Popups.heartrepair_3.activeSelf);
			Assert.Equal (new Vector3 (-1100, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("Untagged", Obj ("tray_sew").tag);
			// HER_SubManager starts this by name at the repair's end; its play is OperationPopups' part.
			Popups.StartCoroutine ("CloseHeartRepair");
			Do ("wait 2");
			Assert.False (Popups.heartrepair_1.activeSelf || Popups.heartrepair_2.activeSelf || Popups.heartrepair_3.activeSelf);
			Assert.Equal (new Vector3 (-800, -200, 0), Obj ("Handtray").transform.localPosition);
			Assert.Equal ("slot_sew", Offered ());
			Play ("vein stitches");
			Assert.Equal ("slot_tongs", Offered ());
			NoErrors ();
		}
	}
}
