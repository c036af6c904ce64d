/*
 * Plays a heartbeat on a UI Image by swapping in sprites loaded from Resources, each path made of
 * logo_location plus a frame number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogoAnimation : MonoBehaviour {

	//General
	public string logo_location;
	private Image logo_image;

	// Use this for initialization
	void Start () {

		logo_image = this.gameObject.GetComponent<Image> ();
		// Each beat runs 14 steps of 0.05 s (frames 1 to 7, then 7 to 1), 0.7 s in all, so beats
		// started 1.5 s apart never overlap.
		InvokeRepeating ("heartbeat", 0.5f, 1.5f);
	}
	
	void heartbeat()
	{
		StartCoroutine (start());
	}

	IEnumerator start()
	{
		for (int i = 1; i < 8; i++) {
			logo_image.sprite = Resources.Load<Sprite> (logo_location + i);
			yield return new WaitForSeconds (0.05f);
		}
		for (int i = 7; i > 0; i--) {
			logo_image.sprite = Resources.Load<Sprite> (logo_location + i);
			logo_image.enabled = true;
			yield return new WaitForSeconds (0.05f);
		}
	}
}
