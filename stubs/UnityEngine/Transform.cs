// Engine stand-in (not the real engine): Transform and RectTransform. World position is the parent's world position
// plus the local one; rotation and scale stay local.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform> ();
		internal Vector3 localEuler;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Quaternion localRotation {
			get { return Quaternion.Euler (localEuler); }
			set { localEuler = value.eulerAngles; }
		}

		public Vector3 localEulerAngles {
			get { return Quaternion.Euler (localEuler).eulerAngles; }
			set { localEuler = value; }
		}

		public Transform parent {
			get { return parentValue; }
			set { SetParent (value, true); }
		}

		public void SetParent (Transform newParent)
		{
			SetParent (newParent, true);
		}

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentValue != null)
				parentValue.children.Remove (this);
			parentValue = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			if (worldPositionStays)
				position = world;
			if (wasActive != gameObject.activeInHierarchy && !EngineHost.building)
				EngineHost.Activate (gameObject, !wasActive);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetAsFirstSibling ()
		{
			if (parentValue != null) {
				parentValue.children.Remove (this);
				parentValue.children.Insert (0, this);
			}
		}

		public void SetAsLastSibling ()
		{
			if (parentValue != null) {
				parentValue.children.Remove (this);
				parentValue.children.Add (this);
			}
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			// anchoredPosition is just localPosition's x and y here, with no anchors or pivot,
			// whereas in Unity it is measured from the anchors' reference point.
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
