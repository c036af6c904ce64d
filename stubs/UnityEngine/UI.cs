// Engine stand-in (not the real engine): the UI graphics the scripts use. Nothing is drawn; the state is kept.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1f;
		float fadeFrom = 1f, fadeTo = 1f, fadeStart, fadeTime;

		public float fillAmount { get { return fill; } set { fill = System.Math.Clamp (value, 0f, 1f); } }

		/// <summary>Fades the alpha the image is drawn with (not color.a) over the given time.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = drawnAlpha;
			fadeTo = alpha;
			fadeStart = EngineHost.Time;
			fadeTime = gameObject.activeInHierarchy ? duration : 0f;
		}

		/// <summary>Host-only: the alpha the image is drawn with now.</summary>
		public float drawnAlpha {
			get {
				float t = fadeTime <= 0 ? 1f : System.Math.Clamp ((EngineHost.Time - fadeStart) / fadeTime, 0f, 1f);
				return fadeFrom + (fadeTo - fadeFrom) * t;
			}
		}
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}
