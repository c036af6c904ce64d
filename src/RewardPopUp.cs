/*
 * Runs a reward gift popup. Each time it is enabled, it scales in and starts its scale tween. A
 * click disables the button, plays the gift animation and, after three seconds and a fade, loads
 * the CharacterSelection scene. When Constans.GP_NO is 2, it first logs and shows an ad.
 */
using UnityEngine;
using System.Collections;

public class RewardPopUp : MonoBehaviour {

	GameObject reward_text;
	Animation gift_animation;
	GameObject Reward;

	AdsController _adscontroller;
	SoundController _soundController;
	// Use this for initialization
	void Start () {
		// Relies on child order: child 1 carries the gift Animation and child 2 the reward text.
		reward_text = transform.GetChild(2).gameObject;

		gift_animation = transform.GetChild (1).GetComponent<Animation> ();

		Reward = transform.parent.gameObject;
		_adscontroller =FindObjectOfType<AdsController>();
		_soundController =FindObjectOfType<SoundController>();
	}

	void OnEnable()
	{
		StartCoroutine (ShowGift ());
	}
	

	public void GiftClick()
	{
		GetComponent<UnityEngine.UI.Button>().interactable = false;

		Destroy (GetComponent<TweenScale>());

		reward_text.GetComponent<TweenScale> ().enabled = true;
		reward_text.GetComponent<TweenPosition> ().enabled = true;

		gift_animation.PlayQueued ("GiftAnimation");

		ChangeScene ();

	}

	public void ChangeScene()
	{
		_soundController.StopBgMusic();
		
		if (Constans.GP_NO == 2) {
			ConsoliGSSUtills.logScreen("GP Ad Shown");
			ConsoliGSSUtills.showAd(2);
		}
		StartCoroutine (ChangeScene_E ());
	}
	IEnumerator ChangeScene_E()
	{
		yield return new WaitForSeconds (3f);
		
		Fade._Fade.FadeInFadeOut ();
		
		// The 0.7 s wait gives the fade time to run before the scene loads.
		yield return new WaitForSeconds (0.7f);
		
		Application.LoadLevel ("CharacterSelection");
	}

	IEnumerator ShowGift()
	{
		yield return new WaitForSeconds (0.2f);
		
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (1f, 1f,1f), "time", .3f, "islocal", true, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds (0.3f);
		
		this.gameObject.GetComponent<TweenScale> ().enabled = true;
	}
}
