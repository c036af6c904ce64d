/*
 * Shows a warning: ShowPopup plays an alarm, scales the first child in and blinks the background
 * image four times at 0.4 s per blink, then hides it and scales the child out about 1.76 s after
 * the start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SP_Slowdown : MonoBehaviour {

	GameObject text;
	Image bg_img;
	SoundController _sc;
	void Start () 
	{
		bg_img = gameObject.GetComponent<Image>();
		// Makes the background fully transparent at once, so it stays hidden until the first
		// blink.
		bg_img.CrossFadeAlpha (0, 0,true);
		text = gameObject.transform.GetChild(0).gameObject;
		_sc = FindObjectOfType<SoundController> ();
	}

	public void ShowPopup()
	{
		_sc.PlayAlarm ();
		StartCoroutine (BG_Blink ());
		iTween.ScaleTo (text, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
	}

	public void ClosePopup()
	{
		iTween.ScaleTo (text, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
	}

	IEnumerator BG_Blink()
	{
		bg_img.enabled = true;
		for(int i=0;i<4;i++)
		{
			yield return new WaitForSeconds (0.2f);
			bg_img.CrossFadeAlpha (1, 0.15f,true);
			yield return new WaitForSeconds (0.2f);
			bg_img.CrossFadeAlpha (0, 0.15f,true);
		}
		yield return new WaitForSeconds (0.16f);
		bg_img.enabled = false;
		ClosePopup ();
	}
}
