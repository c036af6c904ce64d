// The host's part: starts the game at build index 0 and plays the typed commands read from standard input.
using System;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		public static void Main ()
		{
			Game.Boot (Environment.TickCount);
			Console.WriteLine (Commands.Help);
			EngineHost.LoadScene ("Splash");
			string line;
			while ((line = Console.ReadLine ()) != null) {
				if (Console.IsInputRedirected)
					Console.WriteLine ("> " + line);
				if (!Commands.Run (line))
					break;
			}
		}
	}
}
