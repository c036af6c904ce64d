/*
 * Handles a draggable blood pressure tool on a tray. While it is dragged, the tray picture is
 * hidden and the child tool follows the pointer; on release it tweens back. Dropping it on the
 * collider named "BPCollider" parents it there and snaps it to a spot chosen by Constans.CHAR_NO.
 * It also brings in SP_BPMachine and starts SP_Manager's Pop coroutine on it. The "Untagged" tag
 * marks the tool as placed. SP_BPMachine later starts BPBack, which returns the tool and then goes
 * on according to Constans.GP_NO.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SP_BP : MonoBehaviour
{

		/// <summary>
		/// Local position the tool tweens back to, both on release and after the reading.
		/// </summary>
		public Vector3 returnPosition;

		Image tray_img;
		GameObject moving_tool;
		GameObject bottom_tray;
		SP_Manager _manager;
		SP_BPMachine _bpmachine;
		SP_Slowdown _slowdown;
		public GameObject report;

		public GameObject bp_collider;

		SoundController _sc;


		// Use this for initialization
		void Start ()
		{
				tray_img = gameObject.GetComponent <Image> ();
				moving_tool = gameObject.transform.GetChild (0).gameObject;
				// Kept so BPBack can parent the tool to the tray again after it was moved under
				// the collider.
				bottom_tray = gameObject.transform.parent.gameObject;

				_bpmachine = FindObjectOfType <SP_BPMachine> ();
				_manager = FindObjectOfType <SP_Manager> ();
				
				_sc = FindObjectOfType <SoundController> ();
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.name == "BPCollider") {
						// Clearing the tag turns the drag handlers into no-ops. Disabling the box
						// collider stops further trigger calls.
						gameObject.tag = "Untagged";
						gameObject.transform.parent = collider.transform;
						gameObject.GetComponent <BoxCollider2D> ().enabled = false;
						// Local offsets under the collider, one per character. Characters 3, 4 and
						// 5 share one spot, and any other number leaves the tool where it was
						// dropped.
						if (Constans.CHAR_NO == 1) {
								iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (151f, 80f, 0f), "time", 0.2f, "islocal", true));

						} else if (Constans.CHAR_NO == 2) {
								iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (142f, 162f, 0f), "time", 0.2f, "islocal", true));

						} else if (Constans.CHAR_NO == 3) {
								iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (147f, 54f, 0f), "time", 0.2f, "islocal", true));

						} else if (Constans.CHAR_NO == 4) {
								iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (147f, 54f, 0f), "time", 0.2f, "islocal", true));

						} else if (Constans.CHAR_NO == 5) {
								iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (147f, 54f, 0f), "time", 0.2f, "islocal", true));

						}

						moving_tool.tag = "ClickToolTag";
						_bpmachine.BringMachine ();
						_manager.StartCoroutine ("Pop", gameObject);

						// Game play 1 uses hint 3 and every other game play uses hint 2; BeginDrag
						// and EndDrag use the same split.
						if (Constans.GP_NO != 1) {
								_manager.DisbaleHint (2);
						} else {
								_manager.DisbaleHint (3);

						}
				}
		}



		/// <summary>
		/// Started by name from SP_BPMachine.MachineBack once the pumping is done.
		/// </summary>
		IEnumerator BPBack ()
		{
				yield return new WaitForSeconds (0.5f);
				_manager.PlayFinishParticles (bp_collider);
				gameObject.transform.parent = bottom_tray.transform;
				iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.3f, "islocal", true));
				yield return new WaitForSeconds (0.3f);
				// The images swap only after the 0.3 s return tween, so the tray picture reappears
				// where the tool lands.
				ChangeImages ();
				if (Constans.GP_NO != 1) {
						_manager.EnableTool (3);
				} else {
						StartCoroutine (EnablePopup ());
				}
		}

		IEnumerator EnablePopup ()
		{
				yield return new WaitForSeconds (0.5f);
				// Enabling the TweenScale brings up the report. It stays for 5 s, then plays in
				// reverse for 0.5 s before tool 4 is enabled.
				report.GetComponent <TweenScale> ().enabled = true;
				yield return new WaitForSeconds (5f);
				report.GetComponent <TweenScale> ().PlayReverse ();
				yield return new WaitForSeconds (0.5f);
				_manager.EnableTool (4);
		}



		bool canMove;

		public void BeginDrag ()
		{
				if (gameObject.tag != "Untagged") {
						tray_img.enabled = false;
						moving_tool.SetActive (true);
						canMove = true;
						gameObject.GetComponent <TweenScale> ().enabled = false;
						if (Constans.GP_NO != 1) {
								_manager.ShowHint (2);
						} else {
								_manager.ShowHint (3);
						}
				}
		}

		public void Drag ()
		{
				if (gameObject.tag != "Untagged" && canMove) {		
						// A z of 10 sets how far from the main camera the pointer position is
						// placed in world space.
						gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
				}
		}

		public void EndDrag ()
		{
				if (gameObject.tag != "Untagged") {
						iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
						// The delay is slightly longer than the 0.25 s tween, so the images swap
						// only after the tool is home.
						Invoke ("ChangeImages", 0.26f);
						gameObject.GetComponent <TweenScale> ().enabled = true;
						if (Constans.GP_NO != 1) {
								_manager.DisbaleHint (2);
						} else {
								_manager.DisbaleHint (3);
						}
				}
		}

		void ChangeImages ()
		{
				tray_img.enabled = true;
				moving_tool.SetActive (false);
		}
}
