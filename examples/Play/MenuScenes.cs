// The host's part: the menu scenes and the two sample scenes, laid out as the scripts read them.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Play.Layout;

namespace Play
{
	public static class MenuScenes
	{
		public static void Splash ()
		{
			GameObject canvas = Make ("Canvas");
			Make ("Splash", canvas).Add<GameSplash> (s => s.videoName = "SplashMovie.mp4");
		}

		/// <summary>The animated logo above five characters; character 1 is free, the others show a lock and a
		/// rewarded-video button.</summary>
		public static void CharacterSelection ()
		{
			GameObject canvas = Make ("Canvas");
			GameObject logo = Make ("Logo", canvas, 0, 350);
			logo.Img ();
			logo.Add<LogoAnimation> (l => l.logo_location = "Logo/logo_");
			var csm = Make ("CharacterSelManager", canvas).Add<CharacterSelManager> ();
			csm.chars = new Button [5];
			csm.locked = new GameObject [5];
			csm.rewarded_buttons = new GameObject [5];
			for (int i = 0; i < 5; i++) {
				int n = i + 1;
				GameObject ch = Make ("Char" + n, canvas, -400 + 200 * i, 0);
				ch.Img ();
				csm.chars [i] = ch.Btn (() => csm.CharacterClicked (n), n == 1);
				if (n == 1)
					continue;
				csm.locked [i] = Make ("Lock", ch);
				csm.locked [i].Img ();
				csm.rewarded_buttons [i] = Make ("Video", ch, 0, -150);
				csm.rewarded_buttons [i].Img ();
				csm.rewarded_buttons [i].Btn (() => csm.UnlockCharacter (n));
			}
			Common (canvas.transform);
		}

		/// <summary>Five level buttons 462 apart on the scroller, each with its lock overlay as child 0; the scroller's
		/// start shows level 1, one step right of where it shows level 2.</summary>
		public static void LevelSelection ()
		{
			GameObject canvas = Make ("Canvas");
			var sm = Make ("SelectionManager", canvas).Add<SelectionManager> ();
			sm.Scroller = Make ("Scroller", canvas, 935, 0);
			sm.levels = new GameObject [5];
			for (int i = 0; i < 5; i++) {
				int n = i + 1;
				GameObject level = sm.levels [i] = Make ("Level" + n, sm.Scroller, -935 + 462 * i, 0);
				level.Img ();
				level.Btn (() => sm.GamePlayClicked (n));
				Make ("Lock", level, 0, 0, false).Img ();
			}
			sm.loading_screen = Make ("Loading", canvas, 0, 0, false);
			sm.loading_screen.Img ();
			Common (canvas.transform);
		}

		public static void ItemSpawnerSample ()
		{
			var items = new GameObject [2];
			for (int i = 0; i < 2; i++) {
				items [i] = Make (i == 0 ? "Coin" : "Gem");
				items [i].Img ();
				EngineHost.MakePrefab (items [i]);
			}
			Make ("ItemSpawner", (Transform)null, 0, 6).Add<ItemSpawner> (s => s.items = items);
		}

		public static void AdSample ()
		{
			GameObject canvas = Make ("Canvas");
			var ex = Make ("exampleScript", canvas).Add<exampleScript> ();
			var buttons = new (string, Action) [] {
				("Banner", ex.showBanner), ("HideBanner", ex.hideBanner), ("ExitAd", ex.showExitAd),
				("PauseAd", ex.showPauseAd), ("GameplayAd", ex.showGamePlayAd), ("MenuAd", ex.showMainMenu),
				("RewardedVideo", ex.showRewardedVideo), ("LogEvent", ex.logEvent), ("Feedback", ex.sendFeedbackEmail),
				("Rate", ex.rateApp), ("Achievements", ex.showAcievements), ("Leaderboard", ex.showLeaderboard),
				("Purchase", ex.purchaseIAppItem)
			};
			for (int i = 0; i < buttons.Length; i++) {
				GameObject b = Make (buttons [i].Item1, canvas, 0, 300 - 50 * i);
				b.Img ();
				b.Btn (buttons [i].Item2);
			}
		}
	}
}
