// Engine stand-in (not the real engine): the host-only side. The example and the tests register scene builders, load
// scenes, set the pointer and keys, and advance the simulated clock in fixed frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// The simulated clock moves exactly this much on each Step, while the engine's frame time
		/// varies; Run(1) therefore steps Math.Round(1 / 0.02) = 50 frames.
		/// </summary>
		public const float FrameTime = 0.02f;

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
			internal float rate;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		internal static bool building;
		internal static double now;
		internal static long frame;
		internal static Vector3 mouse;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static System.Random random = new System.Random ();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]> ();
		static string pendingScene;

		/// <summary>Every line printed by the scripts and the stand-ins, in order.</summary>
		public static readonly List<string> Lines = new List<string> ();
		/// <summary>Exceptions thrown by script code; the loop logs them and goes on, as the engine does.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static bool Echo = true;
		public static string CurrentScene { get; private set; }
		public static float Time { get { return (float)now; } }
		public static IReadOnlyDictionary<string, object> SavedPrefs { get { return PlayerPrefs.store; } }

		/// <summary>Destroys the last run's scene (its OnDestroy handlers run), then clears every object, scene, clock,
		/// pointer, saved pref and log line.</summary>
		public static void Reset (int seed = 0)
		{
			DestroyScene ();
			scenes.Clear ();
			keysDown.Clear ();
			Lines.Clear ();
			Errors.Clear ();
			PlayerPrefs.store.Clear ();
			now = 0;
			frame = 0;
			mouse = Vector3.zero;
			pendingScene = null;
			CurrentScene = null;
			random = new System.Random (seed);
		}

		/// <summary>Registers a scene builder; the order of registration is the build order.</summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		public static void Print (string line)
		{
			Lines.Add (line);
			if (Echo)
				Console.WriteLine (line);
		}

		public static void SetMouse (Vector3 screenPosition)
		{
			mouse = screenPosition;
		}

		/// <summary>The key reads as pressed during the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			keysDown.Add (key);
		}

		/// <summary>Keeps a host-made object out of the scene as a prefab that Instantiate copies.</summary>
		public static void MakePrefab (GameObject go)
		{
			go.prefab = true;
			foreach (GameObject member in Tree (go))
				objects.Remove (member);
		}

		public static IEnumerable<GameObject> Roots ()
		{
			return objects.Where (go => go.transform.parent == null).ToArray ();
		}

		public static IEnumerable<Component> ComponentsOf (GameObject go)
		{
			return go.components.ToArray ();
		}

		public static GameObject Find (string path)
		{
			return objects.FirstOrDefault (go => !go.destroyed && ("/" + PathOf (go)).EndsWith ("/" + path));
		}

		public static string PathOf (GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent == null ? go.name : PathOf (parent.gameObject) + "/" + go.name;
		}

		internal static void RequestScene (string name)
		{
			pendingScene = name;
		}

		internal static void RequestScene (int buildIndex)
		{
			pendingScene = buildIndex < scenes.Count ? scenes [buildIndex].name : "#" + buildIndex;
		}

		/// <summary>Destroys the current scene and lays out the named one at once.</summary>
		public static void LoadScene (string name)
		{
			int index = scenes.FindIndex (s => s.name == name);
			if (index < 0) {
				Print ("Scene '" + name + "' couldn't be loaded: it is not in the build");
				return;
			}
			Print ("scene: " + name);
			DestroyScene ();
			CurrentScene = name;
			building = true;
			try {
				scenes [index].build ();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && go.activeSelf)
					Activate (go, true);
		}

		/// <summary>Destroys every object of the current scene (their OnDestroy handlers run) and what runs on them.</summary>
		static void DestroyScene ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null)
					DestroyNow (go);
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			destroyQueue.Clear ();
			touching.Clear ();
		}

		public static void Run (float seconds)
		{
			long frames = (long)Math.Round (seconds / FrameTime);
			for (long i = 0; i < frames; i++)
				Step ();
		}

		/// <summary>One frame: starts, physics, updates, coroutines and invokes that are due, destroys, a scene load.</summary>
		public static void Step ()
		{
			frame++;
			now = frame * (double)FrameTime;
			foreach (MonoBehaviour mb in Live ())
				if (!mb.started && mb.awoken) {
					mb.started = true;
					Call (mb, "Start", null, false);
				}
			// Trigger contacts are checked once per frame here, between Start and Update, while
			// the engine's physics runs in fixed steps that can come zero or several times in one
			// frame.
			Physics ();
			foreach (MonoBehaviour mb in Live ())
				if (mb.started)
					Call (mb, "Update", null, false);
			foreach (Coroutine co in coroutines.ToArray ())
				if (!co.done && frame >= co.resumeFrame && now >= co.resumeAt - 1e-6 && (co.waitingFor == null || co.waitingFor.done))
					Advance (co);
			coroutines.RemoveAll (c => c.done);
			foreach (Invocation inv in invokes.ToArray ()) {
				if (now < inv.due - 1e-6 || !invokes.Contains (inv))
					continue;
				if (inv.rate < 0)
					invokes.Remove (inv);
				else
					inv.due += Math.Max (inv.rate, FrameTime);
				// A name with no parameterless method on the script is skipped without a line
				// here, where the engine logs that the invoked method couldn't be called.
				if (!inv.owner.destroyed)
					Call (inv.owner, inv.methodName, null, false);
			}
			keysDown.Clear ();
			foreach (Object o in destroyQueue.ToArray ())
				DestroyNow (o);
			destroyQueue.Clear ();
			// A scene requested during the frame is laid out at the end of this same Step, so its
			// Awake and OnEnable run before the next Step, where the engine completes a non-async
			// load in the next frame.
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene (name);
			}
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is MonoBehaviour mb && mb.enabledValue && !mb.destroyed && go.activeInHierarchy)
							yield return mb;
		}

		static IEnumerable<GameObject> Tree (GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray ())
				foreach (GameObject member in Tree (child.gameObject))
					yield return member;
		}

		static void Physics ()
		{
			var colliders = new List<BoxCollider2D> ();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider2D box && box.enabledValue && !box.destroyed)
							colliders.Add (box);
			var overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			Vector3[] centers = colliders.Select (c => c.center).ToArray ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (!ReferenceEquals (colliders [i].owner, colliders [j].owner) && colliders [i].Overlaps (centers [i], colliders [j], centers [j]))
						overlapping.Add ((colliders [i], colliders [j]));
			foreach (var pair in touching.Where (p => !overlapping.Contains (p)).ToArray ())
				Trigger (pair, "OnTriggerExit2D");
			foreach (var pair in overlapping) {
				if (!touching.Contains (pair))
					Trigger (pair, "OnTriggerEnter2D");
				Trigger (pair, "OnTriggerStay2D");
			}
			touching = overlapping;
		}

		static void Trigger ((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			Deliver (pair.a, pair.b, message);
			Deliver (pair.b, pair.a, message);
		}

		static void Deliver (BoxCollider2D to, BoxCollider2D other, string message)
		{
			if (to.destroyed || to.gameObject.destroyed || !to.gameObject.activeInHierarchy)
				return;
			foreach (Component c in to.gameObject.components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyed)
					Call (mb, message, other, true);
		}

		internal static void Activate (GameObject go, bool becameActive)
		{
			foreach (GameObject member in Tree (go)) {
				if (member != go && !member.activeSelf)
					continue;
				foreach (Component c in member.components.ToArray ())
					if (c is MonoBehaviour mb) {
						if (becameActive)
							Wake (mb);
						else {
							if (mb.enabledValue)
								Call (mb, "OnDisable", null, false);
							coroutines.ForEach (co => { if (co.owner == mb) co.done = true; });
						}
					}
			}
		}

		internal static void Wake (MonoBehaviour mb)
		{
			if (!mb.gameObject.activeInHierarchy)
				return;
			if (!mb.awoken) {
				mb.awoken = true;
				Call (mb, "Awake", null, false);
			}
			if (mb.enabledValue)
				Call (mb, "OnEnable", null, false);
		}

		internal static void Toggle (MonoBehaviour mb, bool enabled)
		{
			if (enabled)
				Wake (mb);
			else
				Call (mb, "OnDisable", null, false);
		}

		static void DestroyNow (Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go) {
				foreach (GameObject member in Tree (go).Reverse ()) {
					foreach (Component c in member.components.ToArray ())
						DestroyComponent (c);
					member.destroyed = true;
					objects.Remove (member);
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
			} else if (o is Component c) {
				DestroyComponent (c);
				c.gameObject.components.Remove (c);
			}
		}

		static void DestroyComponent (Component c)
		{
			if (c is MonoBehaviour mb) {
				if (mb.awoken)
					Call (mb, "OnDestroy", null, false);
				coroutines.ForEach (co => { if (co.owner == mb) co.done = true; });
				invokes.RemoveAll (i => i.owner == mb);
			}
			c.destroyed = true;
		}

		internal static void ScheduleDestroy (Object o)
		{
			if (o is Component c)
				c.destroyPending = true;
			destroyQueue.Add (o);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy) {
				Print ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add (co);
			Advance (co);
			return co;
		}

		static void Advance (Coroutine co)
		{
			co.waitingFor = null;
			try {
				if (!co.routine.MoveNext ()) {
					co.done = true;
					return;
				}
			} catch (Exception e) {
				co.done = true;
				Report (e);
				return;
			}
			object current = co.routine.Current;
			// A yielded object that is none of WaitForSeconds, Coroutine or IEnumerator delays the
			// routine by one frame only, whatever the engine would wait for on it, such as the end
			// of the frame or the next fixed step.
			co.resumeFrame = frame + 1;
			co.resumeAt = current is WaitForSeconds wait ? now + wait.seconds : 0;
			if (current is Coroutine inner)
				co.waitingFor = inner;
			else if (current is IEnumerator nested)
				co.waitingFor = StartCoroutine (co.owner, nested, null);
		}

		/// <summary>Calls a script's method by name, as the engine's messages do; false when it has none.</summary>
		internal static bool Call (MonoBehaviour mb, string methodName, object value, bool hasValue)
		{
			MethodInfo method = Find (mb.GetType (), methodName, hasValue);
			if (method == null)
				return false;
			object result = Run (mb, method, value);
			if (result is IEnumerator routine)
				StartCoroutine (mb, routine, methodName);
			return true;
		}

		internal static object Invoke (MonoBehaviour mb, string methodName, object value, bool hasValue)
		{
			MethodInfo method = Find (mb.GetType (), methodName, hasValue);
			// A coroutine started with an argument needs a method that takes one.
			if (method == null || hasValue && method.GetParameters ().Length == 0) {
				Print ("Coroutine '" + methodName + "' couldn't be started on " + mb.name + "!");
				return null;
			}
			return Run (mb, method, value);
		}

		static object Run (MonoBehaviour mb, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters ();
			try {
				if (parameters.Length == 1 && value is IConvertible && parameters [0].ParameterType.IsPrimitive)
					value = Convert.ChangeType (value, parameters [0].ParameterType);
				return method.Invoke (mb, parameters.Length == 1 ? new [] { value } : null);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}

		static MethodInfo Find (Type type, string methodName, bool hasValue)
		{
			if (!methodCache.TryGetValue ((type, methodName), out MethodInfo[] found)) {
				var list = new List<MethodInfo> ();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where (m => m.Name == methodName && m.GetParameters ().Length <= 1));
				methodCache [(type, methodName)] = found = list.ToArray ();
			}
			int wanted = hasValue ? 1 : 0;
			return found.FirstOrDefault (m => m.GetParameters ().Length == wanted) ?? found.FirstOrDefault (m => m.GetParameters ().Length == 0);
		}

		static void Report (Exception e)
		{
			Errors.Add (e);
			Print ("Exception: " + e.GetType ().Name + ": " + e.Message + " at " + e.StackTrace?.Split ('\n').FirstOrDefault ()?.Trim ());
		}
	}
}
