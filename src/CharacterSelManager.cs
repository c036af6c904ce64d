/*
 * Drives the character selection screen. At start it unlocks each character whose "char_unlock_N"
 * flag is saved. A locked character can be unlocked by a rewarded video: UnlockCharacter stores
 * its number in ch_no, and giveRewardOnVideo uses that same number when the ad completes. Picking
 * a character stores its number in Constans.CHAR_NO, fades, and loads the next scene one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterSelManager : MonoBehaviour {
	Fade _Fade;
	SoundController _sc;
	public GameObject[] rewarded_buttons;
	public GameObject[] locked;
	public Button[] chars;
	public int ch_no;

	AdsController _ads;

	void Start () {

		// The handler is removed again in OnDestroy, so a destroyed screen is not called by later
		// ad completions.
		ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
		CheckCharLock ();

		_Fade = FindObjectOfType<Fade> ();
		_sc = FindObjectOfType <SoundController>();
		_ads = FindObjectOfType <AdsController> ();
	}

	void OnDestroy(){
		ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
	}


	void CheckCharLock(){
		// Slots are zero based while saved keys start at 1, so slot 0 reads "char_unlock_1". All
		// three arrays need at least five entries.
		for (int i = 0; i < 5; i++) {
			if(MyUtils.GetBool ("char_unlock_" + (i + 1))){
				chars [i].interactable = true;
				rewarded_buttons [i].SetActive (false);
				locked [i].SetActive (false);
			}
		}
	}

	public void UnlockCharacter(int ch_noFromFunc){
		ch_no = ch_noFromFunc;
		Constans.rewardedVideoReward = "Character Unlock";
		ConsoliGSSUtills.logScreen("Rewarded Video From character Selection");
		ConsoliGSSUtills.showRewardedVideo();
	}

	public void giveRewardOnVideo(){
			 // The shared reward string ignores completions of videos started for other rewards.
			 // ch_no must be at least 1, since it is used as ch_no - 1.
			 if(Constans.rewardedVideoReward == "Character Unlock"){
				 MyUtils.SetBool ("char_unlock_" + (ch_no), true);
					rewarded_buttons [ch_no -1].SetActive (false);
					chars [ch_no-1].interactable = true;
					locked [ch_no - 1].SetActive (false);
			 }  
	}



	public void CharacterClicked(int tag){
		_sc.PlayButtonTap ();
		Constans.CHAR_NO = tag;
		_Fade.FadeIn ();
		StartCoroutine (Changescene());
	}


	IEnumerator Changescene(){
		yield return new WaitForSeconds (1f);
		Application.LoadLevel ("GPSelectionScreen");
	}

}
