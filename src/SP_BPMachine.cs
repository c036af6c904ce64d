/*
 * Runs the pump of the blood pressure machine. Each Press, while moving_bp still has its tag,
 * shows the pressed picture and turns bp_arrow a further 36 degrees. Two presses within 0.3 s
 * before the count reaches six show the SP_Slowdown popup, and the count and arrow are reset. A
 * slow press that brings the count to six or more slides the machine away and starts SP_BP's
 * BPBack, guarded by done so it happens once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SP_BPMachine : MonoBehaviour
{

		TweenRotation tween_r;
		public GameObject bp_arrow;
		public Image moving_bp;
		public Image comp_bp;
		int clicks;
		bool done;
		SP_BP _bp;
		Image retry_bg;
		Image retry_text;

		SP_Slowdown _slowdown;
		SoundController _sc;


		// Use this for initialization
		void Start ()
		{
				_bp = FindObjectOfType <SP_BP> ();
				_slowdown = FindObjectOfType <SP_Slowdown> ();
				_sc = FindObjectOfType <SoundController> ();
		}

		public void BringMachine ()
		{
				iTween.MoveTo (gameObject, iTween.Hash ("position", Vector3.zero, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
		}
	
		public void MachineBack ()
		{
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (300, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
				_bp.StartCoroutine ("BPBack");
		}
		float previousTime;
		float currentTime;

		public void Press ()
		{
				if (moving_bp.tag != "Untagged") {
						clicks += 1;
						currentTime = Time.time;
						// previousTime starts at 0. For presses at 1.0, 1.5 and 1.7, the third gap
						// is 0.2 with clicks at 3, so the popup shows and the count resets. A fast
						// press at six or more falls through to the normal branch.
						if (currentTime - previousTime <= 0.3f && clicks < 6) {
								_slowdown.ShowPopup ();
								moving_bp.tag = "Untagged";
								StartCoroutine (Reset ());

						} else if (currentTime - previousTime > 0.3f && clicks >= 6 && !done) {
								moving_bp.tag = "Untagged";
								Reset ();
								MachineBack ();
								done = true;
								
						} else {
								_sc.ClickBP ();
								comp_bp.enabled = true;
								moving_bp.enabled = false;
								StartCoroutine (MoveBpArrow ());
						}
						// Updated on every counted press, including those that reset, so each gap
						// is measured from the press just before.
						previousTime = currentTime;


				}
		}

		public void Unpress ()
		{
				comp_bp.enabled = false;
				moving_bp.enabled = true;
		}

		IEnumerator MoveBpArrow ()
		{
				yield return new WaitForSeconds (0.1f);
				// Each normal press subtracts 36 degrees on z from the current angle. Reset turns
				// the arrow back to 180.
				iTween.RotateTo (bp_arrow, iTween.Hash ("z", (bp_arrow.transform.localRotation.eulerAngles.z - 36), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
		}

		IEnumerator Reset ()
		{
				clicks = 0;
				iTween.RotateTo (bp_arrow, iTween.Hash ("z", 180, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds (0.25f);
				// The tag comes back only after the 0.2 s return turn, so presses made in between
				// are ignored.
				moving_bp.tag = "ClickToolTag";
		}
}
