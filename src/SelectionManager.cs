/*
 * Runs the game play selection screen. At start it locks each of entries 2 to 5 whose saved unlock
 * flag is false, and after one second it scrolls toward the furthest unlocked game play. Picking
 * one stores its number in Constans.GP_NO and then fades out. It shows the loading screen for
 * three seconds, fades again, and loads a scene chosen from the game play and Constans.CHAR_NO.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionManager : MonoBehaviour {
	public GameObject[] levels;
	public GameObject Scroller;
	public GameObject loading_screen;
	SoundController _sc;

	AdsController _ads;

	void Start(){
		CheckLevelLock ();
		StartCoroutine (SetScrollerPosition());
		_sc = FindObjectOfType <SoundController> ();
		_ads = FindObjectOfType <AdsController> ();

	}

	void CheckLevelLock(){
		// Index 0 is never locked here, and levels needs at least five entries. Locking shows the
		// entry's first child and makes its button non interactive.
		if (!MyUtils.GetBool (MyConstants.LEVEL_2_UNLOCK)) {
			levels [1].transform.GetChild (0).gameObject.SetActive (true);
			levels [1].GetComponent <Button> ().interactable = false;
		}
		if (!MyUtils.GetBool (MyConstants.LEVEL_3_UNLOCK)) {
			levels [2].transform.GetChild (0).gameObject.SetActive (true);
			levels [2].GetComponent <Button> ().interactable = false;
		}
		if (!MyUtils.GetBool (MyConstants.LEVEL_4_UNLOCK)) {
			levels [3].transform.GetChild (0).gameObject.SetActive (true);
			levels [3].GetComponent <Button> ().interactable = false;
		}
		if (!MyUtils.GetBool (MyConstants.LEVEL_5_UNLOCK)) {
			levels [4].transform.GetChild (0).gameObject.SetActive (true);
			levels [4].GetComponent <Button> ().interactable = false;
		}

	}


	public void GamePlayClicked(int tag){

		_sc.PlayButtonTap ();
		Constans.GP_NO = tag;
		Debug.Log ("GP_NO :"+ Constans.GP_NO);
		StartCoroutine (LoadGameplay(tag));
	}

	IEnumerator LoadGameplay(int tag){
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);

		loading_screen.SetActive(true);
		// With the fades on either side, a scene loads 4.4 s after the tap.
		yield return new WaitForSeconds (3f);
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);

		// Game play 1 loads "Angina_Char" plus the character number, for example "Angina_Char2".
		// Any other game play loads "SurgeryPreperation_" plus it, so each character needs its own
		// scenes.
		if (tag == 1) {
			MonoBehaviour.print ("CHAR NO" + Constans.CHAR_NO);
			Application.LoadLevel ("Angina_Char"+Constans.CHAR_NO);
		} else {
			Application.LoadLevel ("SurgeryPreperation_" + Constans.CHAR_NO);
		}
	}
	IEnumerator SetScrollerPosition(){
		yield return new WaitForSeconds (1f);
		Debug.Log ("GP_04_UNLOCK :" + MyUtils.GetBool (Constans.GP_04_UNLOCK));
		// Flags are checked from the highest down, so only the furthest unlocked game play
		// decides. The x targets step by 462: -913, -451, 11, 473. With none of flags 2 to 5 set,
		// the scroller stays where it is.
		if (MyUtils.GetBool (Constans.GP_05_UNLOCK)) {
			iTween.MoveTo (Scroller, iTween.Hash ("position", new Vector3 (-913f, Scroller.transform.localPosition.y, 0f), "time", 0.2f,"islocal", true,"easetype", iTween.EaseType.linear));
		} else if (MyUtils.GetBool (Constans.GP_04_UNLOCK)) {
			iTween.MoveTo (Scroller, iTween.Hash ("position", new Vector3 (-451f, Scroller.transform.localPosition.y, 0f), "time", 0.2f,"islocal", true,"easetype", iTween.EaseType.linear));
		} else if (MyUtils.GetBool (Constans.GP_03_UNLOCK)) {
			iTween.MoveTo (Scroller, iTween.Hash ("position", new Vector3 (11f, Scroller.transform.localPosition.y, 0f), "time", 0.2f, "islocal", true,"easetype", iTween.EaseType.linear));
		}
		else if (MyUtils.GetBool (Constans.GP_02_UNLOCK)) {
			iTween.MoveTo (Scroller, iTween.Hash ("position", new Vector3 (473f, Scroller.transform.localPosition.y, 0f), "time", 0.2f, "islocal", true,"easetype", iTween.EaseType.linear));
		} 

	}
}
