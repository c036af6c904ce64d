/*
 * Tweezer tool used in two drops. Dropping bottomTweezer on tweezerCollider picks up the item: the
 * tag becomes Respawn, the tray sprite changes to tweezerLoc, the side tray slides in and the
 * empty valve appears. Dropping it next on sideTray untags it and parks it in the tray. After 0.8
 * s the tray slides back out and VALVE_Tools enables tool 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Tweezer : MonoBehaviour {
	//General
	private Image tray_img;
	public Vector3 returnPosition;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private GameObject tweezer_Collider;
	public string tweezerLoc;
	public GameObject sideTray;
	public GameObject emptyValve;
	private SoundController _sc;
	private VALVE_Tools _manager;


	private bool canMove;
	void Start ()
	{

		tray_img = this.gameObject.GetComponent<Image> ();

		bottom_tray = this.gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<VALVE_Tools> ();
		_sc = FindObjectOfType<SoundController> ();

	}

	// Update is called once per frame
	void Update ()
	{

	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "tweezerCollider" && this.gameObject.name == "bottomTweezer") {
			// Under Respawn the drag goes on, since Drag checks only for Untagged and canMove
			// stays true, but BeginDrag is blocked and EndDrag sends the tweezer to a fixed spot
			// instead of home.
			this.gameObject.tag = "Respawn";
			// Disabled so the pickup fires only once.
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			this.tray_img.sprite = Resources.Load<Sprite>(tweezerLoc);
			collider.transform.parent.GetComponent<Image> ().enabled = false;
			sideTray.GetComponent<TweenPosition> ().enabled = true;
			tweezer_Collider = collider.gameObject; 

			emptyValve.GetComponent<Image> ().enabled = true;
			_manager.DisbaleHint (0);
			_sc.PlayTweezerPick();


		} else if (collider.name == "sideTray" && this.gameObject.name == "bottomTweezer") {
			this.gameObject.tag = "Untagged";
			_sc.PlayMetalSound ();
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			// With the collider named sideTray as parent, the local target (-56,92,0) and the z
			// rotation of 234 are taken in the tray's space.
			this.gameObject.transform.parent = collider.transform;
			sideTray.transform.GetChild (0).GetComponent<Image> ().enabled = false;
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (-56, 92, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (this.gameObject, iTween.Hash("z",234,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear));
			StartCoroutine (MoveOutTray());
			_sc.PlayMetalSound ();


		}
	}

	IEnumerator MoveOutTray()
	{

		yield return new WaitForSeconds (0.8f);
		// Reversing the TweenPosition started at pickup slides the tray, with the tweezer under
		// it, back out.
		sideTray.GetComponent<TweenPosition> ().PlayReverse ();
		_manager.EnableTool (4);
    }



    //Drag Drop
    public void BeginDrag()
	{
		if (this.gameObject.tag != "Untagged" && this.gameObject.tag != "Respawn") {
		
			canMove = true;
	        this.gameObject.GetComponent<TweenScale>().enabled = false;
            _manager.ShowHint (0);
        }
	}

	public void Drag()
	{
		if (this.gameObject.tag != "Untagged") {

			if (canMove == true) {
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
			}
		}

	}

	public void EndDrag()
	{

		if (this.gameObject.tag != "Untagged") {
			if(this.gameObject.tag != "Respawn")
			{
				// Before pickup a release sends the tweezer home, restarts its scale pulse and
				// hides hint 0.
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
				Invoke ("ChangeImages", 0.26f);
	            this.gameObject.GetComponent<TweenScale>().enabled = true;
				_manager.DisbaleHint (0);
			}
			else
			{
				// After pickup a release parks the tweezer at local (113,718,0) rather than home,
				// ready for the next drag.
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3(113,718,0f), "time", 0.25, "islocal", true));
			}
		}
	}

}
