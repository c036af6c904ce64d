/*
 * Plays a blink on a UI image every three seconds, starting half a second in. It shows frames 1
 * and 2, then 2 and 1, each for 0.05 s, and then hides the image. Each sprite path is
 * eyesLocation1, then Constans.CHAR_NO, then eyesLocation2, then the frame number, loaded from
 * Resources.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EyeCloseAnim : MonoBehaviour {

	/// <summary>
	/// Read by nothing; the blink goes on regardless.
	/// </summary>
	public static bool StopAnim;

	public GameObject eyeClose;
	Image eyeCloseImg;

	public string eyesLocation1;
	public string eyesLocation2;

	// Use this for initialization
	void Start () {
		eyeCloseImg = eyeClose.GetComponent <Image> ();
		InvokeRepeating ("eyeCloseAnimation", 0.5f, 3f);

	}

	public void eyeCloseAnimation()
	{
		StartCoroutine ("EyesAnim");
	}

	IEnumerator EyesAnim(){

		for (int i = 1; i < 3; i++) {
			eyeCloseImg.sprite = Resources.Load <Sprite> (eyesLocation1 + Constans.CHAR_NO + eyesLocation2 + i);
			eyeCloseImg.enabled = true;

			yield return new WaitForSeconds (0.05f);
		}

		for (int i = 2; i > 0; i--) {
			eyeCloseImg.sprite = Resources.Load <Sprite> (eyesLocation1 + Constans.CHAR_NO + eyesLocation2 + i);
			eyeCloseImg.enabled = true;

			yield return new WaitForSeconds (0.05f);
		}

		eyeCloseImg.enabled = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
