// Engine stand-in (not the real engine): Object, GameObject and Component, with just the members the scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy (Object obj)
		{
			if (obj != null)
				EngineHost.ScheduleDestroy (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components)
						if (c is T found)
							return found;
			return null;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields (from, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			EngineHost.Activate (copy, true);
			return original is GameObject ? copy : map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name) { tag = source.tag };
			go.activeSelfValue = source.activeSelfValue;
			map [source] = go;
			map [source.transform] = go.transform;
			Transform from = source.transform, to = go.transform;
			to.SetParent (parent, false);
			to.localPosition = from.localPosition;
			to.localEuler = from.localEuler;
			to.localScale = from.localScale;
			((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map [c] = go.AddComponentQuietly (c.GetType ());
			foreach (Transform child in from.children)
				CloneTree (child.gameObject, to, map);
			return go;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every instance field, private and unserialized ones included, is copied to the
			// clone, where the engine copies only serialized fields and leaves the rest at their
			// defaults.
			for (Type t = from.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue (to, Remap (f.GetValue (from), map));
			if (from is Behaviour b)
				((Behaviour)to).enabledValue = b.enabledValue;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue (o, out Object mapped))
				return mapped;
			if (value is Array array && typeof(Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
				var copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				return copy;
			}
			// Anything but an engine object or an array of them goes over as the same reference,
			// so a List or an int[] is shared by original and clone, where the engine gives the
			// clone its own copy.
			return value;
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		/// <summary>
		/// A destroyed object's Equals(null) stays false here, since only the operators treat
		/// destruction as null, where the engine's Equals compares as == does.
		/// </summary>
		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		internal bool prefab;
		readonly RectTransform _transform;

		/// <summary>
		/// Any string is taken as a tag here, where the engine throws for a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			_transform = new RectTransform ();
			_transform.owner = this;
			components.Add (_transform);
			EngineHost.objects.Add (this);
		}

		public Transform transform { get { return _transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get { return activeSelfValue && (_transform.parentValue == null || _transform.parentValue.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == activeSelfValue)
				return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy && !EngineHost.building)
				EngineHost.Activate (this, !before);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyPending)
					return found;
			return default(T);
		}

		public T AddComponent<T> () where T : Component
		{
			var c = (T)AddComponentQuietly (typeof(T));
			if (activeInHierarchy && !EngineHost.building && c is MonoBehaviour mb)
				EngineHost.Wake (mb);
			return c;
		}

		internal Component AddComponentQuietly (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			return c;
		}

		public void SendMessage (string methodName)
		{
			Send (methodName, null, false);
		}

		public void SendMessage (string methodName, object value)
		{
			Send (methodName, value, true);
		}

		void Send (string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour mb && !mb.destroyPending)
					received |= EngineHost.Call (mb, methodName, value, hasValue);
			if (!received)
				EngineHost.Print ("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool destroyPending;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }

		public void SendMessage (string methodName) { owner.SendMessage (methodName); }

		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (value == enabledValue)
					return;
				enabledValue = value;
				if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && !EngineHost.building)
					EngineHost.Toggle (mb, value);
			}
		}
	}
}
