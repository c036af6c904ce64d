/*
 * Runs a nurse intro that chains through coroutines. After 1.5 s the nurse image slides in and her
 * speech bubble scales up. The text held in txtString is then typed out while her sprite frames
 * cycle, with textAnimBool gating the typing in Update. When the whole text is shown, the bubble
 * shrinks and the nurse slides off to x -500. Finally the overlay trans fades and is disabled, and
 * SP_Manager.EnableTool(0) passes control on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NurseStory : MonoBehaviour {

	Image nurse_img;
	public string nurse_loc;

	GameObject speech;
	bool textAnimBool;
	float timeElapsed;
	public Text txtString;
	string strOfTxt;
	public GameObject trans;

	SoundController _soundcontroller;
	SP_Manager _manager;

	// Use this for initialization
	void Start () {
		// The nurse image must be the second child of this object, and the bubble must be the
		// first child of the nurse image.
		nurse_img = gameObject.transform.GetChild (1).GetComponent <Image> ();
		speech = nurse_img.transform.GetChild (0).gameObject;

		_soundcontroller = FindObjectOfType <SoundController> ();
		_manager = FindObjectOfType <SP_Manager> ();
		
		// The full text is kept aside and the label is cleared, so Update can reveal it from the
		// start.
		strOfTxt = txtString.text;
		txtString.text = string.Empty;
		StartCoroutine ("Nurse_Come");
	}

	float charactersPerSecond = 2;

	// Update is called once per frame
	void Update () {		
		if(textAnimBool){
			// Counts eight times real time, so with charactersPerSecond 2 about 16 characters show per
			// second.
			timeElapsed += Time.deltaTime * 8;
			// After 0.5 s of real time, timeElapsed is 4 and the count is 8, which GetCharacters
			// turns into the first seven characters.
			txtString.text = GetCharacters(strOfTxt, timeElapsed * charactersPerSecond);
		}
	}

	public void Nurse_Story(){
		StartCoroutine ("start");
	}

	/// <summary>
	/// One pass shows frames 1 to 7 and back, 0.05 s each, for 0.7 s in total. SpeechBubble repeats
	/// it every 0.8 s, so the passes do not overlap.
	/// </summary>
	IEnumerator start(){
		for (int i = 1; i < 8; i++) {
			nurse_img.sprite = Resources.Load <Sprite> (nurse_loc + i);

			yield return new WaitForSeconds (0.05f);
		}

		for (int i = 7; i > 0; i--) {
			nurse_img.sprite = Resources.Load <Sprite> (nurse_loc + i);
			nurse_img.enabled = true;

			yield return new WaitForSeconds (0.05f);
		}
	}

	/// <summary>
	/// A count of 3.5 returns the first three characters.
	/// </summary>
	string GetCharacters(string text, float characterCount){
		float charactersLeft = characterCount;
		// Each character uses up one unit of the count. The prefix before the character where the
		// count reaches zero is returned.
		for (int i = 0; i < text.Length; i++) {
			charactersLeft = charactersLeft - 1;
			if (charactersLeft <= 0) {
				return text.Substring (0, i);
			} else if (i == text.Length - 1) {
				textAnimBool = false;
				StartCoroutine (MoveBackE ());
				CancelInvoke ("Nurse_Story");
			}
		}

		return text;
	}

	IEnumerator SpeechBubble(){
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo (speech, iTween.Hash ("scale", new Vector3 (0.8f, 0.8f, 0.8f),"time", 0.2f,"islocal", true,"easetype", iTween.EaseType.easeOutBack));

		// Waiting slightly longer than the 0.2 s bubble tween means typing starts only after the
		// bubble is full size.
		yield return new WaitForSeconds (0.21f);
		textAnimBool = true;
		InvokeRepeating ("Nurse_Story", 0.1f, 0.8f);
	}

	IEnumerator MoveBackE(){
		yield return new WaitForSeconds (1f);
		iTween.ScaleTo (speech, iTween.Hash ("scale", new Vector3 (0, 0, 0),"time", 0.3f,"islocal", true,"easetype", iTween.EaseType.easeInBack));

		yield return new WaitForSeconds (0.31f);
		StartCoroutine (Nurse_GoBack ());
	}

	IEnumerator Nurse_Come(){
		yield return new WaitForSeconds (1.5f);
		_soundcontroller.PlayPopupWooshSound ();
		iTween.MoveTo (nurse_img.gameObject, iTween.Hash ("position", Vector3.zero,"time", 0.35f,"islocal", true,"easetype", iTween.EaseType.easeOutBack));

		yield return new WaitForSeconds (0.36f);
		StartCoroutine (SpeechBubble ());
	}

	IEnumerator Nurse_GoBack(){
		yield return new WaitForSeconds (0.5f);
		_soundcontroller.PlayPopupWooshSound ();
		iTween.MoveTo (nurse_img.gameObject, iTween.Hash ("position", new Vector3 (-500, 0, 0),"time", 0.35f,"islocal", true,"easetype", iTween.EaseType.easeInBack));

		yield return new WaitForSeconds (0.36f);
		// The 0.5 s wait after this matches the fade, so trans is disabled only once it is
		// invisible.
		trans.GetComponent <Image>().CrossFadeAlpha (0,0.5f,false);

		yield return new WaitForSeconds (0.5f);
		_manager.EnableTool (0);
		trans.GetComponent <Image> ().enabled = false;
	}
}
