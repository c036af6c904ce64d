// Stands in for the NGUI tween components: small replacements written from the scripts' calls. A tween plays while it is
// enabled, from "from" to "to" over "duration"; Once stops at its end and disables itself, Loop restarts, PingPong turns.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	float factor;
	int direction = 1;

	public void PlayForward ()
	{
		direction = 1;
		enabled = true;
	}

	public void PlayReverse ()
	{
		direction = -1;
		enabled = true;
	}

	void Update ()
	{
		factor += direction * (duration > 0 ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop && (factor > 1 || factor < 0))
			factor -= direction;
		else if (style == Style.PingPong && (factor > 1 || factor < 0)) {
			factor = factor > 1 ? 2 - factor : -factor;
			direction = -direction;
		}
		bool ended = style == Style.Once && (factor >= 1 || factor <= 0);
		factor = System.Math.Clamp (factor, 0f, 1f);
		Sample (factor);
		if (ended)
			enabled = false;
	}

	protected abstract void Sample (float at);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample (float at) { transform.localScale = Vector3.LerpUnclamped (from, to, at); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float at) { transform.localPosition = Vector3.LerpUnclamped (from, to, at); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Sample (float at) { transform.localEulerAngles = Vector3.LerpUnclamped (from, to, at); }
}
