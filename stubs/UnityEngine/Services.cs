// Engine stand-in (not the real engine): clock, input, camera, log, scenes, resources, saved prefs and the devices
// (movie, sound, particles, animation), each keeping or printing what it is asked.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)EngineHost.now; } }

		public static float deltaTime { get { return EngineHost.FrameTime; } }
	}

	public enum KeyCode { A }

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.mouse; } }

		public static bool GetKeyDown (KeyCode key) { return EngineHost.keysDown.Contains (key); }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera ();

		/// <summary>The screen maps 1:1 onto the world; z is kept.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	}

	public static class Debug
	{
		public static void Log (object message) { EngineHost.Print (message == null ? "Null" : message.ToString ()); }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return EngineHost.CurrentScene; } }

		public static void LoadLevel (string name) { EngineHost.RequestScene (name); }
	}

	public sealed class Sprite : Object
	{
	}

	public static class Resources
	{
		static readonly Dictionary<string, Sprite> loaded = new Dictionary<string, Sprite> ();

		/// <summary>There are no asset files: every path gives a blank placeholder named by it.</summary>
		public static T Load<T> (string path) where T : Object
		{
			if (!loaded.TryGetValue (path, out Sprite sprite))
				loaded [path] = sprite = new Sprite { name = path };
			// Only Sprite placeholders are made, so asking for any other type gives null here,
			// whereas Unity loads an asset of the requested type from a Resources folder.
			return sprite as T;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { return store.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }

		public static void SetInt (string key, int value) { store [key] = value; }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			EngineHost.Print ("movie: " + path);
		}
	}

	public sealed class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool stopped = true;
		float endTime;

		public bool isPlaying { get { return !stopped && (loop || EngineHost.Time < endTime); } }

		public void Play ()
		{
			stopped = false;
			endTime = EngineHost.Time + (clip == null ? 0 : clip.length);
			EngineHost.Print ("sound: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot (AudioClip shot)
		{
			EngineHost.Print ("sound: play " + (shot == null ? "nothing" : shot.name));
		}

		public void Stop ()
		{
			if (!stopped)
				EngineHost.Print ("sound: stop " + (clip == null ? "nothing" : clip.name));
			stopped = true;
		}
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }
	}

	public sealed class Animation : Behaviour
	{
		public readonly List<string> queued = new List<string> ();

		/// <summary>
		/// Only records the name and nothing plays, unlike Unity, which queues and plays the clip
		/// and returns its AnimationState.
		/// </summary>
		public void PlayQueued (string animation) { queued.Add (animation); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) { EngineHost.RequestScene (sceneBuildIndex); }
	}
}
