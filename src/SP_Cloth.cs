/*
 * Handles a draggable cloth on a tray, using the same drag steps as the other tray tools: the tray
 * picture hides while the child tool follows the pointer, and release tweens it back. Dropping it
 * on the collider named "ClothCollider" hides the cloth and ch_img and shows the collider's first
 * child as the covered picture. It then starts SP_Manager's Pop coroutine on that child's first
 * child and plays a sound. Two seconds later the manager's ShowWellDonePopup is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SP_Cloth : MonoBehaviour
{
		public Vector3 returnPosition;

		Image tray_img;
		GameObject moving_tool;
		GameObject bottom_tray;
		SP_Manager _manager;
		public Image ch_img;

		SoundController _sc;

		// Use this for initialization
		void Start ()
		{
				tray_img = gameObject.GetComponent <Image> ();
				moving_tool = gameObject.transform.GetChild (0).gameObject;
				bottom_tray = gameObject.transform.parent.gameObject;

				_manager = FindObjectOfType <SP_Manager> ();
				_sc = FindObjectOfType <SoundController> ();
		}

		void OnTriggerEnter2D (Collider2D collider)
		{
				if (collider.name == "ClothCollider") {
						// Deactivating the cloth stops both its drag handling and its trigger
						// calls.
						gameObject.SetActive (false);
						ch_img.enabled = false;
						GameObject covered = collider.transform.GetChild (0).gameObject;
						covered.SetActive (true);
						_manager.StartCoroutine ("Pop", covered.transform.GetChild (0).gameObject);
						_sc.PlayCollisionSound ();
						_manager.Invoke ("ShowWellDonePopup", 2f);

				}
		}

		bool canMove;

		public void BeginDrag ()
		{
				// A cloth whose tag has been cleared ignores drags.
				if (gameObject.tag != "Untagged") {
						tray_img.enabled = false;
						moving_tool.SetActive (true);
						canMove = true;
						gameObject.GetComponent <TweenScale> ().enabled = false;
				}
		}

		public void Drag ()
		{
			if (gameObject.tag != "Untagged" && canMove) {		
						gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
				}
		}

		public void EndDrag ()
		{
				if (gameObject.tag != "Untagged") {
						iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
						// The delay is slightly longer than the 0.25 s tween, so the tray picture
						// returns after the tool has landed.
						Invoke ("ChangeImages", 0.26f);
						gameObject.GetComponent <TweenScale> ().enabled = true;
				}
		}

		void ChangeImages ()
		{
				tray_img.enabled = true;
				moving_tool.SetActive (false);
		}
}
