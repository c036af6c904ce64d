using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Full-screen cover used before scene and popup changes. The callers of FadeInFadeOut wait 0.7 s after starting it, and
/// CharacterSelManager waits 1 s after FadeIn, so the cover is complete by then.
/// </summary>
public class Fade : MonoBehaviour {

	public static Fade _Fade;
	Image cover;

	void Awake () {
		_Fade = this;
		cover = gameObject.GetComponent <Image> ();
		cover.CrossFadeAlpha (0f, 0f, true);
		cover.enabled = false;
	}

	public void FadeIn () {
		StopAllCoroutines ();
		StartCoroutine (Cover ());
	}

	public void FadeInFadeOut () {
		StopAllCoroutines ();
		StartCoroutine (CoverAndUncover ());
	}

	IEnumerator Cover () {
		cover.enabled = true;
		cover.CrossFadeAlpha (1f, 0.5f, true);
		yield return new WaitForSeconds (0.5f);
	}

	IEnumerator CoverAndUncover () {
		yield return StartCoroutine (Cover ());
		yield return new WaitForSeconds (0.4f);
		cover.CrossFadeAlpha (0f, 0.5f, true);
		yield return new WaitForSeconds (0.5f);
		cover.enabled = false;
	}
}
