/*
 * Checks that the splash plays its movie and switches to CharacterSelection between 0.6 and 0.8
 * seconds after loading.
 */
using Xunit;

namespace Game.Tests
{
	public class SplashTests : Playing
	{
		[Fact]
		public void SplashPlaysTheMovieThenLoadsBuildIndexOne ()
		{
			Load ("Splash");
			Do ("wait 0.6");
			Assert.True (Printed ("movie: SplashMovie.mp4"));
			Assert.Equal ("Splash", UnityEngine.EngineHost.CurrentScene);
			Do ("wait 0.2");
			Assert.Equal ("CharacterSelection", UnityEngine.EngineHost.CurrentScene);
			NoErrors ();
		}
	}
}
