/*
 * Shows the popups between heart surgery stages. OpenPopup picks a coroutine from Constans.GP_NO.
 * Each open coroutine waits, starts Fade._Fade.FadeInFadeOut and activates its popup 0.7 s later.
 * The close coroutines set HS_Sew.turn to 1 and swap in a fresh heart through Heart_Animation, or
 * bring back the hand tray. They hide their popups behind a fade and then enable the next tool
 * through HS_Tools.
 */
using UnityEngine;
using System.Collections;

public class HS_PopupManager : MonoBehaviour {

	public GameObject heartblock_popup;
	public GameObject heartrepair_1;
	public GameObject heartrepair_2;
	public GameObject heartrepair_3;
	public GameObject heartAorta_popup;

	private HS_Tools _toolManager;
	private HS_Sew _sew;
	private Heart_Animation _heart;
	private HS_Handtray _tray;
	// Use this for initialization
	void Start () {
		_toolManager = FindObjectOfType<HS_Tools> ();
		_sew = FindObjectOfType<HS_Sew> ();
		_heart = FindObjectOfType<Heart_Animation> ();
		_tray = FindObjectOfType<HS_Handtray> ();
	}
		

	/// <summary>
	/// GP_NO values other than 2, 3 and 4 open nothing.
	/// </summary>
	public void OpenPopup(){
		if (Constans.GP_NO == 2) {
			StartCoroutine (OpenHeartBlock ());
		}
		if (Constans.GP_NO == 3) {
			StartCoroutine (OpenHeartAorta());
		}
		if (Constans.GP_NO == 4) {
			StartCoroutine (OpenHeartRepair ());
		}
	}

	private IEnumerator OpenHeartRepair(){
		yield return new WaitForSeconds (1f);
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartrepair_1.SetActive (true);
		heartrepair_2.SetActive (true);
		heartrepair_3.SetActive (true);
	}


	/// <summary>
	/// Hides all three repair panels 0.7 s into the fade. It then starts BringTray with 0.2 and
	/// enables tool 16.
	/// </summary>
	private IEnumerator CloseHeartRepair(){
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartrepair_1.SetActive (false);
		heartrepair_2.SetActive (false);
		heartrepair_3.SetActive (false);
		_tray.StartCoroutine ("BringTray", 0.2f);
		_toolManager.EnableTool (16);
	}


	private IEnumerator OpenHeartBlock(){
		yield return new WaitForSeconds (2f);

		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartblock_popup.SetActive (true);
	}


	/// <summary>
	/// The sew turn and the heart are reset before the fade starts. Tool 5 is enabled 1 s after the
	/// popup is hidden.
	/// </summary>
	private IEnumerator CloseHeartBlockPopup(){
		_sew.turn = 1;
		_heart.ReplaceFreshHeart();
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartblock_popup.SetActive (false);
		yield return new WaitForSeconds (1f);
		_toolManager.EnableTool (5);
	}

	private IEnumerator OpenHeartAorta(){
		yield return new WaitForSeconds (2f);

		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartAorta_popup.SetActive (true);
	}

	/// <summary>
	/// Waits 1 s before resetting the sew turn and heart, and 2 s more before fading. Tool 5 is
	/// enabled 1 s after the popup is hidden.
	/// </summary>
	private IEnumerator CloseHeartAorta(){
		yield return new WaitForSeconds (1f);
		_sew.turn = 1;
		_heart.ReplaceFreshHeart();
		yield return new WaitForSeconds (2f);
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		heartAorta_popup.SetActive (false);
		yield return new WaitForSeconds (1f);
		_toolManager.EnableTool (5);
	}

}
