/*
 * Drives the three operations of the heart transplant scene. A helper loads the scene at a level
 * and opens the popup, and each test then plays the drags, clicks and strokes step by step. Many
 * tests stop one target short of a count to check that the next tool slot is still hidden. Each
 * full run ends by checking that tool 5 is offered again, as proof the surgery moved on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The three operations that HS_PopupManager opens in "5_HeartTransplant". Each test loads the scene at the
	/// operation's level and calls OpenPopup on the scene's popup manager: by play that call comes from the surgery's own
	/// steps (the lungs out on levels 2 and 3, as operations-walkthrough.txt plays them; the heart-lung machine's last pipe
	/// on level 4), which are long to play to.
	/// </summary>
	public class OperationTests : Playing
	{
		/// <summary>
		/// The 3 s wait lets the popup finish opening before the first drag.
		/// </summary>
		static void Open (int level)
		{
			Load ("5_HeartTransplant", level);
			Do ("wait 0.1");
			Object.FindObjectOfType<HS_PopupManager> ().OpenPopup ();
			Do ("wait 3");
		}

		/// <summary>Plays the lines for spots from..to, "{0}" standing for the spot's number.</summary>
		static void Spots (int from, int to, params string[] lines)
		{
			// The range is inclusive, so Spots(3, 3, ...) plays a single spot. Tests use it to
			// stop just before a count completes.
			for (int i = from; i <= to; i++)
				foreach (string line in lines)
					Do (string.Format (line, i));
		}

		/// <summary>HS_Tools has offered tool 5 again: tagged movable and pulsing.</summary>
		static void ToolFiveOffered ()
		{
			// The tag and the TweenScale are checked on the first child of tools[5], not on the
			// tool slot itself.
			GameObject tool = Object.FindObjectOfType<HS_Tools> ().tools [5].transform.GetChild (0).gameObject;
			Assert.Equal ("MoveToolTag", tool.tag);
			Assert.True (tool.GetComponent<TweenScale> ().enabled);
		}

		static void Pipes ()
		{
			Do ("wait 1.5");
			// Each Pipe n is dropped on Wall n, with 1 s between drops.
			Spots (1, 4, "drag Pipe{0} Wall{0}", "wait 1");
		}

		[Fact]
		public void HeartBlockDropperTreatsTwoArteriesThenClosesAndOffersToolFive ()
		{
			Open (2);
			Do ("click BlockedArtery", "wait 1.5");
			// Each artery takes a drag held 0.3 s plus a click on the moving dropper.
			Do ("drag Dropper Artery1 0.3", "click MovingDropper", "wait 1", "drag Dropper Artery2 0.3", "click MovingDropper", "wait 0.3");
			// The second drop falls as visibly as the first.
			Assert.Equal (1f, Get<Image> ("Drop").drawnAlpha);
			// About 4 s after the second drop, the popup closes and the sewing turn becomes 1.
			Do ("wait 3.7");
			Assert.False (Obj ("HeartBlockPopup").activeSelf);
			Assert.Equal (1, Object.FindObjectOfType<HS_Sew> ().turn);
			// The heart's sprite name must start with the fresh heart prefix from Heart_Animation.
			Assert.StartsWith (Get<Heart_Animation> ("Heart").freshHeart_loc, Get<Image> ("Heart").sprite.name);
			ToolFiveOffered ();
			NoErrors ();
		}

		[Fact]
		public void DropperNeedsBothArteries ()
		{
			Open (2);
			// After only one artery, the popup stays open and that artery's collider turns off.
			// The second artery's collider stays on, and the dropper goes back to its tray, still
			// movable.
			Do ("click BlockedArtery", "wait 1.5", "drag Dropper Artery1 0.3", "click MovingDropper", "wait 3");
			Assert.True (Obj ("HeartBlockPopup").activeSelf);
			Assert.Equal ("DropperTray", Obj ("Dropper").transform.parent.name);
			Assert.Equal ("MoveToolTag", Obj ("Dropper").tag);
			Assert.False (Get<BoxCollider2D> ("Artery1").enabled);
			Assert.True (Get<BoxCollider2D> ("Artery2").enabled);
			NoErrors ();
		}

		[Fact]
		public void ValveIsReplacedStepByStepThenClosesAndOffersToolFive ()
		{
			Open (3);
			// The spray comes first; the clip tool is usable only after it.
			Do ("wait 1", "drag bottomSpray damagedValve", "wait 4");
			// Each clip drop is short: held 0.5 s on the valve, the first clip's tool seats the second too.
			Spots (1, 2, "drag bottomClip damagedValve 0.3", "wait 1");
			// Each cut is a 0.5 s pause, a 0.3 s drop and 3 s to finish.
			Spots (1, 2, "wait 0.5", "drag bottomScissor damagedValve 0.3", "wait 3");
			// The tweezer picks at tweezerCollider and is then dropped on the side tray.
			Do ("drag bottomTweezer tweezerCollider 0.3", "wait 0.5", "drag bottomTweezer sideTray 0.3", "wait 2",
				"drag bottomNewPipe damagedValve 0.3", "wait 1.5");
			Assert.False (Get<Image> ("clip1").enabled);
			// Dropping the needle on gauze after the first stitch sends it back to the tool tray
			// at local origin, where the remaining stitches start.
			Do ("drag needle stitch1 0.3", "wait 1", "drag needle gauze 0.3", "wait 0.5");
			Assert.Equal ("ToolTray", Obj ("needle").transform.parent.name);
			Assert.Equal (Vector3.zero, Obj ("needle").transform.localPosition);
			Spots (2, 5, "drag needle stitch{0} 0.3", "wait 1");
			Do ("wait 1.5", "drag dropper damagedValve 0.3", "click dropper", "wait 2");
			Assert.True (Get<Image> ("stitch5").enabled);
			// The popup is still up 2 s after the dropper and gone within 5 s more.
			Assert.True (Obj ("ValvePopup").activeSelf);
			Do ("wait 5");
			Assert.False (Obj ("ValvePopup").activeSelf);
			ToolFiveOffered ();
			NoErrors ();
		}

		[Fact]
		public void ValveToolDroppedOffTheValveGoesBackToItsTray ()
		{
			Open (3);
			// Dropped on gauze, the spray resets: it returns to local origin, tagged Move and
			// visible, with its moving copy and hint hidden.
			Do ("wait 1", "drag bottomSpray gauze", "wait 0.5");
			Assert.Equal (Vector3.zero, Obj ("bottomSpray").transform.localPosition);
			Assert.Equal ("Move", Obj ("bottomSpray").tag);
			Assert.True (Get<Image> ("bottomSpray").enabled);
			Assert.False (Obj ("movingSpray").activeSelf);
			Assert.False (Obj ("ValveHint").activeSelf);
			// A retry on the valve still works and makes the clip movable.
			Do ("drag bottomSpray damagedValve", "wait 4");
			Assert.Equal ("Move", Obj ("bottomClip").tag);
			NoErrors ();
		}

		[Fact]
		public void HeartRepairWaitsForEachCountThenBringsTheTrayBack ()
		{
			Open (4);
			Pipes ();
			// Each fat is burned with a 1.2 s laser hold.
			Spots (1, 3, "drag Laser Fat{0} 1.2", "wait 0.5");
			Do ("wait 0.5");
			// The stroke moves the injection tool from the injury by -200, 80.
			string[] inject = { "drag InjectionTool Injury{0}", "stroke InjectionTool Injury{0} -200 80", "wait 1.2" };
			Spots (1, 2, inject);
			// The gel slot appears only after the third injury, and the spray slot only after the
			// third dirt.
			Assert.False (Obj ("GelSlot").activeSelf);
			Spots (3, 3, inject);
			Assert.True (Obj ("GelSlot").activeSelf);
			Spots (1, 2, "drag GelTube Dirt{0}", "wait 1.6");
			Assert.False (Obj ("SpraySlot").activeSelf);
			Spots (3, 3, "drag GelTube Dirt{0}", "wait 1.6");
			Assert.True (Obj ("SpraySlot").activeSelf);
			Do ("drag SprayTool spray1", "wait 3.2");
			Assert.False (Obj ("ShockSlot").activeSelf);
			Do ("drag SprayTool spray2", "wait 3.2", "drag PaddleLeft ShockLeft", "wait 3");
			// Neither paddle alone finishes the shock.
			Assert.False (Printed ("ElectricShockDone"));
			Do ("drag PaddleRight ShockRight", "wait 3.6");
			// Three pipe clicks leave HeartRepair1 open and the hand tray still; the fourth closes
			// it and starts the tray's tween.
			Spots (1, 3, "click Pipe{0}");
			Do ("wait 1");
			Assert.True (Obj ("HeartRepair1").activeSelf);
			TweenPosition tray = Object.FindObjectOfType<HS_Handtray> ().tween;
			Assert.False (tray.enabled);
			Do ("click Pipe4", "wait 1");
			Assert.False (Obj ("HeartRepair1").activeSelf);
			Assert.True (tray.enabled);
			NoErrors ();
		}

		[Fact]
		public void LaserBurnsAFatOnlyWhileHeldAndCountsThree ()
		{
			Open (4);
			Pipes ();
			// A 0.5 s hold is too short: Fat1 keeps its collider, full alpha and hint.
			Do ("drag Laser Fat1 0.5", "wait 0.5");
			Assert.True (Get<BoxCollider2D> ("Fat1").enabled);
			Assert.Equal (1f, Get<Image> ("Fat1").color.a);
			Assert.True (Obj ("Fat1Hint").activeSelf);
			// With a 1.2 s hold, Fat1's collider turns off and its particle shows.
			Spots (1, 2, "drag Laser Fat{0} 1.2", "wait 0.5");
			Assert.False (Get<BoxCollider2D> ("Fat1").enabled);
			Assert.True (Obj ("Fat1/Particle").activeSelf);
			Assert.False (Obj ("Fat2Hint").activeSelf);
			Do ("wait 1");
			// The injection slot waits for the third fat.
			Assert.False (Obj ("InjectionSlot").activeSelf);
			Do ("drag Laser Fat3 1.2", "wait 1");
			Assert.True (Obj ("InjectionSlot").activeSelf);
			NoErrors ();
		}
	}
}
