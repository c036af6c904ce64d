/*
 * Drives a game-over popup. Start hides the background image at once with an instant alpha fade.
 * ShowPopup plays the alarm, shows the home button, blinks the background without end and scales
 * the text in. HomeClick stops the blink, runs the shared fade and loads CharacterSelection 0.7
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameover : MonoBehaviour
{
	GameObject text;
	Image bg_img;
	SoundController _sc;

	public GameObject home;

	// Use this for initialization
	void Start ()
	{
		bg_img = gameObject.GetComponent<Image>();
		bg_img.CrossFadeAlpha(0.0f,0.0f, true);
		// ShowPopup and ClosePopup scale this first child, so the text must stay the object's
		// first child.
		text = gameObject.transform.GetChild(0).gameObject;

		_sc = FindObjectOfType<SoundController>();
	}

	public void ShowPopup ()
	{
		_sc.PlayAlarm();
		home.SetActive(true);
		StartCoroutine(BG_Blink());
		iTween.ScaleTo(text,iTween.Hash("scale",new Vector3(1,1,1),"time",.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
	}

	public void ClosePopup ()
	{
		iTween.ScaleTo(text,iTween.Hash("scale",new Vector3(0,0,0),"time",.3f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
	}

	IEnumerator BG_Blink()
	{
		bg_img.enabled=true;
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			bg_img.CrossFadeAlpha(1.0f,0.15f, true);
			yield return new WaitForSeconds(0.2f);
			bg_img.CrossFadeAlpha(0.0f,0.15f, true);
		}
	}

	public void HomeClick ()
	{
		// BG_Blink loops forever, so it runs until it is stopped here.
		StopAllCoroutines();
		StartCoroutine(HomeClick_E());
	}

	IEnumerator HomeClick_E ()
	{
		Fade._Fade.FadeInFadeOut();
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel("CharacterSelection");
	}
}
