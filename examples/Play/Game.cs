// The host's part: the build's scenes in order, each laid out by its builder, and a fresh start for every run.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Play
{
	public static class Game
	{
		/// <summary>Resets the engine stand-in and the game's static choices, then registers every scene in build order.</summary>
		public static void Boot (int seed = 0)
		{
			EngineHost.Reset (seed);
			Constans.GP_NO = 1;
			Constans.CHAR_NO = 1;
			Constans.rewardedVideoReward = "";
			PELDERIXInAppPurchases.AnswerPaid = false;
			EngineHost.AddScene ("Splash", MenuScenes.Splash);
			EngineHost.AddScene ("CharacterSelection", MenuScenes.CharacterSelection);
			EngineHost.AddScene ("GPSelectionScreen", MenuScenes.LevelSelection);
			for (int c = 1; c <= 5; c++) {
				int character = c;
				EngineHost.AddScene ("Angina_Char" + c, () => PreparationScenes.Build (character, true));
				EngineHost.AddScene ("SurgeryPreperation_" + c, () => PreparationScenes.Build (character, false));
			}
			EngineHost.AddScene ("5_HeartTransplant", HeartScene.Build);
			EngineHost.AddScene ("ItemSpawner", MenuScenes.ItemSpawnerSample);
			EngineHost.AddScene ("AdSample", MenuScenes.AdSample);
		}

		public static IEnumerable<GameObject> Roots ()
		{
			return EngineHost.Roots ();
		}

		public static IEnumerable<string> ScriptsOf (GameObject go)
		{
			return EngineHost.ComponentsOf (go).Where (c => !(c is Transform) && !(c is Trigger)).Select (c => c.GetType ().Name);
		}
	}
}
