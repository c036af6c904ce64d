/*
 * Slides a progress bar in to local (76, 510), emptying it first, and out again to (261, 510). Its
 * current fill is read through GetFillAmount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SP_Bar : MonoBehaviour
{
		public Image bar_load;

		// Use this for initialization
		void Start ()
		{
		
		}
		
		public void BringBar ()
		{
				ClearBar ();
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (76f, 510f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));

		}

		public void BarBack ()
		{
				iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (261f, 510f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeInOutBack));
		
		}

		public float GetFillAmount ()
		{
				return bar_load.fillAmount;
		}

		public void ClearBar ()
		{
				bar_load.fillAmount = 0f;
		}

		IEnumerator LoadBar (float amt)
		{
				// The step count is amt / 0.01, each step waits 0.01 s and adds 0.01. So amt 0.5
				// adds about 0.5 over roughly 50 steps.
				for (int i = 0; i < amt / 0.01; i++) {		
						yield return new WaitForSeconds (0.01f);
						bar_load.fillAmount += 0.01f;
				}
		}
}
