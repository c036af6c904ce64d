/*
 * Plays the menu and sample scenes through the Playing base. Each test loads a scene with a level
 * and a character, then feeds text commands such as wait, click, drag and key. It then checks
 * scene objects, the engine's printed lines and the flags saved with MyUtils. A test that needs an
 * unlock saves it before Load. Scene changes are timed by checking the old scene just before the
 * switch and the new one just after. Most tests end with NoErrors, so a script exception fails
 * them even when every visible check passes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The logo, character and level selection, the fade, and the two sample scenes.</summary>
	public class MenuTests : Playing
	{
		/// <summary>
		/// Interactable is the check the tests use for whether a character or level button is
		/// locked.
		/// </summary>
		static bool Open (string path)
		{
			return Get<Button> (path).interactable;
		}

		[Fact]
		public void LogoBeatsThroughFramesOneToSevenAndBackEveryOneAndAHalfSeconds ()
		{
			Load ("CharacterSelection");
			var seen = new System.Collections.Generic.List<string> ();
			// Samples the logo every 0.02 s until engine time passes 2.1 s. A name is recorded
			// only when it differs from the last one, so seen holds the distinct frames in order.
			while (EngineHost.Time < 2.1f) {
				Do ("wait 0.02");
				string frame = Get<Image> ("Logo").sprite.name;
				if (seen.Count == 0 || seen [^1] != frame)
					seen.Add (frame);
			}
			// Up from 1 to 7, back down to 1, then up again to 2, where the 2.1 s sampling stops.
			int[] beat = { 1, 2, 3, 4, 5, 6, 7, 6, 5, 4, 3, 2, 1, 2 };
			// Prepend puts the scene's starting sprite "Logo" first, so the check also covers the
			// frame shown before the beat begins.
			Assert.Equal (beat.Select (n => "Logo/logo_" + n).Prepend ("Logo"), seen);
			NoErrors ();
		}

		[Fact]
		public void CharacterSelectionShowsSavedUnlocksAndAPickFadesIntoLevelSelection ()
		{
			// Character 3 is saved as unlocked; character 1 is expected open without any flag.
			MyUtils.SetBool ("char_unlock_3", true);
			Load ("CharacterSelection");
			Do ("wait 0.1");
			Assert.True (Open ("Char1") && Open ("Char3"));
			Assert.False (Obj ("Char3/Lock").activeSelf || Obj ("Char3/Video").activeSelf);
			// The pick sets CHAR_NO at once, but the scene waits for the fade: it is still
			// CharacterSelection 0.5 s after the click and GPSelectionScreen by 1 s.
			Do ("click Char3", "wait 0.5");
			Assert.Equal (3, Constans.CHAR_NO);
			Assert.True (Printed ("sound: play buttonTap"));
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
			Do ("wait 0.5");
			Assert.Equal ("GPSelectionScreen", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void LockedCharactersRefuseAClick ()
		{
			Load ("CharacterSelection");
			// The 1.5 s wait is longer than the 1 s a pick needs to change scene, so a click that
			// got through would show as a new scene.
			Do ("wait 0.1", "click Char4", "wait 1.5");
			Assert.False (Open ("Char4"));
			Assert.True (Obj ("Char4/Lock").activeSelf && Obj ("Char4/Video").activeSelf);
			// Still the default 1 that Load set.
			Assert.Equal (1, Constans.CHAR_NO);
			Assert.Equal ("CharacterSelection", EngineHost.CurrentScene);
		}

		[Fact]
		public void RewardedVideoUnlocksTheCharacter ()
		{
			Load ("CharacterSelection");
			// The ad, the saved flag and the open button are all checked with no wait after the
			// click.
			Do ("wait 0.1", "click Char2/Video");
			Assert.True (Printed ("ad: rewarded video watched"));
			Assert.True (MyUtils.GetBool ("char_unlock_2"));
			Assert.True (Open ("Char2"));
			Assert.False (Obj ("Char2/Lock").activeSelf || Obj ("Char2/Video").activeSelf);
			// Only the clicked character is unlocked; character 3 stays saved as locked.
			Assert.False (MyUtils.GetBool ("char_unlock_3"));
			NoErrors ();
		}

		[Fact]
		public void LevelOneClickShowsLoadingThenLoadsTheCharactersAnginaScene ()
		{
			// Character 4 here gives the loaded scene name Angina_Char4.
			Load ("GPSelectionScreen", 1, 4);
			Do ("wait 0.1", "click Level1", "wait 0.7");
			Assert.True (Obj ("Loading").activeSelf);
			// Click at 0.1 s, Loading shown by 0.8 s, old scene still there at 4.4 s, new scene by
			// 4.5 s.
			Do ("wait 3.6");
			Assert.Equal ("GPSelectionScreen", EngineHost.CurrentScene);
			Do ("wait 0.1");
			Assert.Equal ("Angina_Char4", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void UnlockedLevelTwoLoadsSurgeryPreparation ()
		{
			MyUtils.SetBool (MyConstants.LEVEL_2_UNLOCK, true);
			Load ("GPSelectionScreen", 1, 2);
			Do ("wait 0.1");
			Assert.False (Obj ("Level2/Lock").activeSelf);
			Do ("click Level2", "wait 4.5");
			// Load set GP_NO to 1, so the 2 comes from the level button.
			Assert.Equal (2, Constans.GP_NO);
			Assert.Equal ("SurgeryPreperation_2", EngineHost.CurrentScene);
			NoErrors ();
		}

		[Fact]
		public void LevelsTwoToFiveStayLockedUntilSaved ()
		{
			// Only level 4 is saved, so levels 2, 3 and 5 stay locked while 1 and 4 open: each
			// level is unlocked by its own flag.
			MyUtils.SetBool (MyConstants.LEVEL_4_UNLOCK, true);
			Load ("GPSelectionScreen");
			Do ("wait 0.1");
			foreach (int n in new [] { 2, 3, 5 })
				Assert.True (Obj ("Level" + n + "/Lock").activeSelf && !Open ("Level" + n));
			Assert.True (Open ("Level1") && Open ("Level4") && !Obj ("Level4/Lock").activeSelf);
			// 5 s is longer than the 4.4 s a level 1 click takes, so staying on the scene shows
			// the locked click did nothing.
			Do ("click Level2", "wait 5");
			Assert.Equal ("GPSelectionScreen", EngineHost.CurrentScene);
		}

		[Fact]
		public void ScrollerMovesToTheHighestUnlockedLevelOrStays ()
		{
			Load ("GPSelectionScreen");
			Do ("wait 1.5");
			// With nothing unlocked, the scroller stays at its x of 935.
			Assert.Equal (935f, Obj ("Scroller").transform.localPosition.x);
			MyUtils.SetBool (MyConstants.LEVEL_2_UNLOCK, true);
			MyUtils.SetBool (MyConstants.LEVEL_3_UNLOCK, true);
			Load ("GPSelectionScreen");
			Do ("wait 1.5");
			// After levels 2 and 3 are unlocked and the scene reloads, the scroller has moved so
			// that Level3 sits at world x 0.
			Assert.Equal (11f, Obj ("Scroller").transform.localPosition.x, 3);
			Assert.Equal (0f, Obj ("Level3").transform.position.x, 3);
		}

		[Fact]
		public void FadeCoversTheScreenBeforeTheSceneChangeAndUncovers ()
		{
			Load ("GPSelectionScreen");
			Do ("wait 0.1", "click Level1", "wait 0.5");
			Image cover = Get<Image> ("Fade");
			Assert.True (cover.enabled);
			// Timeline: click at 0.1 s, cover opaque at 0.6 s with Loading still hidden, cover off
			// and Loading shown by 1.6 s, cover back before the switch at about 4.4 s.
			Assert.Equal (1f, cover.drawnAlpha, 2);
			Assert.False (Obj ("Loading").activeSelf);
			Do ("wait 1");
			Assert.False (cover.enabled);
			Assert.True (Obj ("Loading").activeSelf);
			Do ("wait 2.8");
			Assert.True (cover.enabled && cover.drawnAlpha > 0.99f);
			Assert.Equal ("GPSelectionScreen", EngineHost.CurrentScene);
			Do ("wait 0.2");
			Assert.Equal ("Angina_Char1", EngineHost.CurrentScene);
		}

		[Fact]
		public void ItemSpawnerDropsPairsAndKeyADropsAnExtraPair ()
		{
			Load ("ItemSpawner");
			Do ("wait 1.2");
			// Counts root objects named after the prefab with "(Clone)", the name Unity gives
			// instantiated copies.
			int Count (string name) => EngineHost.Roots ().Count (go => go.name == name + "(Clone)");
			Assert.Equal ((2, 2), (Count ("Coin"), Count ("Gem")));
			// The key drops its coin at once and its gem 0.3 s later, so the two items of a pair
			// land at different times.
			Do ("key A");
			Assert.Equal ((3, 2), (Count ("Coin"), Count ("Gem")));
			Do ("wait 0.3");
			Assert.Equal ((3, 3), (Count ("Coin"), Count ("Gem")));
			// Every spawned item starts at height 6, within x -2.5 to 2.5.
			Assert.All (EngineHost.Roots ().Where (go => go.name.EndsWith ("(Clone)")), go => {
				Assert.Equal (6f, go.transform.position.y);
				Assert.InRange (go.transform.position.x, -2.5f, 2.5f);
			});
			NoErrors ();
		}

		[Fact]
		public void AdSampleButtonsCallThePlugIns ()
		{
			Load ("AdSample");
			Do ("wait 0.1");
			foreach (string b in new [] { "Banner", "HideBanner", "ExitAd", "PauseAd", "GameplayAd", "MenuAd", "RewardedVideo",
				"LogEvent", "Feedback", "Rate", "Achievements", "Leaderboard" })
				Do ("click " + b);
			// Only ad: and games: lines are kept, so sounds or other output between clicks cannot
			// break the order.
			string[] lines = EngineHost.Lines.Where (l => l.StartsWith ("ad:") || l.StartsWith ("games:")).ToArray ();
			// Twelve buttons give thirteen lines, because ExitAd prints both showExitAd and its
			// logScreen line. The strings must match exactly, including the trailing space on the
			// last one.
			Assert.Equal (new [] { "ad: showBanner", "ad: hideBanner", "ad: showExitAd", "ad: logScreen showExitAd", "ad: showAd 3",
				"ad: showAd 2", "ad: showAd 1", "ad: rewarded video watched", "ad: logScreen testScene", "ad: sendFeedbackEmail",
				"ad: openRateApp", "games: showAcievements", "games: showLeaderboard " }, lines);
			Assert.True (Printed ("Rewarded Video Ad Shown"));
			NoErrors ();
		}

		[Fact]
		public void PurchaseIsAnsweredUnpaid ()
		{
			Load ("AdSample");
			Do ("wait 0.1", "click Purchase");
			Assert.True (Printed ("billing: purchase com.pelderix.head.shooter.american.city.sniper.coin_pack1"));
			// The purchase is answered with a cancel for the same SKU and never with a success
			// line.
			Assert.True (Printed ("Purchase Cancelled with SKU::com.pelderix.head.shooter.american.city.sniper.coin_pack1"));
			Assert.False (Printed ("Purchase Success"));
			NoErrors ();
		}
	}
}
