using System.Linq;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from a reset engine with every scene registered, and plays through the example's commands.</summary>
	public abstract class Playing
	{
		protected Playing ()
		{
			EngineHost.Echo = false;
			Play.Game.Boot ();
		}

		protected static void Load (string scene, int level = 1, int character = 1)
		{
			Constans.GP_NO = level;
			Constans.CHAR_NO = character;
			EngineHost.LoadScene (scene);
		}

		protected static void Do (params string[] lines)
		{
			foreach (string line in lines)
				Commands.Run (line);
		}

		protected static GameObject Obj (string path)
		{
			return Commands.Find (path);
		}

		protected static T Get<T> (string path)
		{
			return Obj (path).GetComponent<T> ();
		}

		protected static bool Printed (string text)
		{
			return EngineHost.Lines.Any (l => l.Contains (text));
		}

		/// <summary>No script threw while the test played.</summary>
		protected static void NoErrors ()
		{
			Assert.Empty (EngineHost.Errors);
		}
	}
}
