// The host's part: the menu scenes and the two sample scenes, laid out as the scripts read them.
using UnityEngine;
using static Play.Layout;

namespace Play
{
	public static class MenuScenes
	{
		public static void Splash ()
		{
			GameObject canvas = Make ("Canvas");
			Make ("Splash", canvas).Add<GameSplash> (s => s.videoName = "SplashMovie.mp4");
			GameObject logo = Make ("Logo", canvas);
			logo.Img ();
			logo.Add<LogoAnimation> (l => l.logo_location = "Logo/logo_");
		}

		public static void CharacterSelection ()
		{
		}

		public static void LevelSelection ()
		{
		}

		public static void ItemSpawnerSample ()
		{
		}

		public static void AdSample ()
		{
		}
	}
}
