/*
 * Shows an ECG panel. BringECG slides it to the local origin and, after 0.6 s, plays the heartbeat
 * sound and sweeps the heart_beat fill three times. It then slides the panel to x 400 and starts
 * SP_Steth's StethBack coroutine, handing control back to the stethoscope.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SP_ECG : MonoBehaviour {
	public Image heart_beat;

	SP_Steth _steth;

	SoundController _sc;
	// Use this for initialization
	void Start () {
		_steth = FindObjectOfType <SP_Steth> ();
		_sc = FindObjectOfType <SoundController> ();
	}

	public void BringECG(){
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
		StartCoroutine (StartHeatBeat ());
	}

	IEnumerator StartHeatBeat(){
		yield return new WaitForSeconds (0.6f);
		_sc.PlayHeartBeat ();
		for (int i = 0; i < 3; i++) {
			// With 21 steps of 0.05, the fill reaches 1 at step 20 and Image clamps it there. Each
			// sweep takes 1.05 s, after which the fill is emptied.
			for (int j = 0; j < 21; j++) {
				heart_beat.fillAmount += 0.05f;
				yield return new WaitForSeconds (0.05f);
			}
			heart_beat.fillAmount = 0f;
		}

		ECGBack ();
	}

	void ECGBack(){
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (400f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
		_steth.StartCoroutine ("StethBack");
	}
}
