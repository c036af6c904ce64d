/*
 * Drives a dropper that is dragged from a bottom tray onto targets tagged DropperColliderTag,
 * using the object's tag as a lock: while it is "Untagged", dragging does nothing. A hit parents
 * it to the target. A press runs DropperAnimation, which fades the target and calls DropperBack to
 * return it to the tray. After the second hit, HB_Manager sends it off and HB_Artery's PopupBack
 * runs.
 */
using UnityEngine;
using System.Collections;

public class HB_Dropper : MonoBehaviour {

	GameObject bottom_tray;
	UnityEngine.UI.Image tray_img;
	GameObject moving_tool;
	public Vector3 returnPosition;

	HB_Manager _toolsManager;
	GameObject dropper_pressed;
	GameObject drop;
	/// <summary>
	/// Counts the targets hit so far; DropperBack finishes the tool when this equals 2.
	/// </summary>
	int collision_no;
	HB_Artery _artery;

	public GameObject[]dropper_hints;

	SoundController _sc;

	/// <summary>
	/// Image of the latest target, faded in DropperAnimation; it stays null until a hit.
	/// </summary>
	UnityEngine.UI.Image this_collider;

	void Start () {
		tray_img = gameObject.GetComponent <UnityEngine.UI.Image>();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_toolsManager = FindObjectOfType <HB_Manager> ();

		dropper_pressed = moving_tool.transform.GetChild(0).gameObject;
		drop = moving_tool.transform.GetChild (1).gameObject;	
		_artery = FindObjectOfType <HB_Artery> ();
		_sc = FindObjectOfType <SoundController>();
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "DropperColliderTag") {
			gameObject.tag = "Untagged";
			
			// Disabling the target's collider stops the same target from counting twice.
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo (  gameObject, iTween.Hash ("position", new Vector3 (60, 150, 0),"time", 0.2f,"islocal", true, "easetype", iTween.EaseType.linear));
			moving_tool.tag ="MoveToolTag";

			this_collider = collider.GetComponent <UnityEngine.UI.Image>();
			collision_no++;

			collider.transform.GetChild (0).GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
	}
	
	public void DropperPress() {
		// moving_tool gets MoveToolTag only on a hit and loses it here, so each hit allows one
		// press.
		if (moving_tool.tag != "Untagged") {
			moving_tool.tag = "Untagged";
			dropper_pressed.GetComponent <UnityEngine.UI.Image>().enabled = true;
			moving_tool.GetComponent <UnityEngine.UI.Image>().enabled = false;
			StartCoroutine (DropperAnimation ());
			_sc.PlayCollisionSound();
			
		}
	}
	public void DropperUnpress() {
		dropper_pressed.GetComponent <UnityEngine.UI.Image>().enabled = false;
		moving_tool.GetComponent <UnityEngine.UI.Image>().enabled = true;
	}

	/// <summary>
	/// The drop scales up over 0.2 s, moves to local y -150 over 0.2 s, then fades over 0.5 s. The
	/// target starts fading 0.2 s after that, and the tool returns at once.
	/// </summary>
	IEnumerator DropperAnimation() {
		iTween.ScaleTo (drop, iTween.Hash ("scale", Vector3.one,"time", 0.2f,"islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (drop, iTween.Hash ("y",-150,"time", 0.2f,"islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.21f);

		drop.GetComponent <UnityEngine.UI.Image>().CrossFadeAlpha (0, 0.5f, false);

		yield return new WaitForSeconds (0.2f);
		
		this_collider.CrossFadeAlpha (0, 0.5f, false);

		DropperBack ();
}
	
	void DropperBack() {
		_sc.particlesEffect();
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (  gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0),"time", 0.25f,"islocal", true));
		Invoke ("ChangeImages", 0.25f);

		drop.transform.localScale = Vector3.zero;
		drop.transform.localPosition = new Vector3(-54,-74,0);
		drop.GetComponent <UnityEngine.UI.Image>().CrossFadeAlpha (1, 0, false);

		// E.g. after the first target, collision_no is 1 and the tool is retagged for another
		// drag. After the second, it is sent off and the popup closes 0.5 s later.
		if(collision_no == 2 ) {
			_toolsManager.ToolBack(gameObject);
			_artery.Invoke("PopupBack",0.5f);
		}else  {
			gameObject.tag = "MoveToolTag";
		}
	}
	
	
	public void BeginDrag() {

		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled =false;
			tray_img.enabled = false;
			moving_tool.SetActive (true);

			gameObject.GetComponent<TweenScale> ().enabled =false;
			gameObject.transform.localScale = Vector3.one;

			// Touches only the first two entries of dropper_hints.
			for(int a=0; a<2; a++) {
				dropper_hints[a].SetActive(true);
			}
		}
	}
	
	public void Drag() {
	if (gameObject.tag != "Untagged") {
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			
		}}

	 
	public void EndDrag() {
		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled =true;

			iTween.MoveTo (  gameObject, iTween.Hash ("position", returnPosition,"time", 0.25,"islocal", true));
			Invoke ("ChangeImages", 0.21f);

			for(int a=0; a<2; a++) {
				dropper_hints[a].SetActive(false);
			}
		}
	}
	
	void ChangeImages() {
		tray_img.enabled = true;
		moving_tool.SetActive (false);
		
		gameObject.GetComponent<TweenScale> ().enabled =true;
	}
}
