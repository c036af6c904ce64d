/*
 * Drag-and-drop needle for five stitch points. A drag shows the five stitchHints. Dropping the
 * object named needle on stitch1 to stitch5 locks it, sews, reveals that stitch and unlocks it for
 * the next one. After the fifth stitch the needle returns to the tray and VALVE_Tools enables tool
 * 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Stitch : MonoBehaviour {


	//General
	private Image tray_img;
	public Vector3 returnPosition;
	private GameObject bottom_tray;
	private GameObject valve_Collider;

	public GameObject[] stitchHints;
	private int sewCount;
	private VALVE_Tools _manager;
	private SoundController _sc;

	private bool canMove;
	void Start ()
	{

		tray_img = this.gameObject.GetComponent<Image> ();
		bottom_tray = this.gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<VALVE_Tools> ();
		_sc = FindObjectOfType<SoundController> ();
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "stitch1" || collider.name == "stitch2" || collider.name == "stitch3" || collider.name == "stitch4" || collider.name == "stitch5") {
			if (this.gameObject.name == "needle") {
				// Disabling the stitch's collider stops it from being sewn twice, so sewCount
				// reaches 5 only after all five stitches.
				collider.GetComponent<BoxCollider2D> ().enabled = false;
				this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
				// Untagged makes the drag handlers bail, so releasing here leaves the needle on
				// the stitch.
				this.gameObject.tag = "Untagged";
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (59, 31, 0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
				collider.transform.GetChild (0).GetComponent<Image> ().enabled = false;
				this.gameObject.transform.SetParent (collider.transform);
				StartCoroutine (SewAnimation (collider.gameObject));
				_sc.PlayStitchesSound ();
			}
		}
			
	}

	IEnumerator SewAnimation(GameObject coll)
	{
		
		yield return new WaitForSeconds (0.2f);
		// Each stitch takes 0.2 s, then 0.3 s of TweenRotation, then the stitch's Image appears
		// and 0.2 s more pass: 0.7 s in all.
		sewCount++;
		this.gameObject.GetComponent<TweenRotation> ().enabled = true;
		yield return new WaitForSeconds (0.3f);
		this.gameObject.GetComponent<TweenRotation> ().enabled = false;
		coll.GetComponent<Image> ().enabled = true;

		yield return new WaitForSeconds (0.2f);
		// After stitches one to four the needle is retagged Move and its collider re-enabled so it
		// can be dragged to the next point; the fifth stitch sends it home.
		if (sewCount < 5) {
			this.gameObject.tag = "Move";
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		} else {
			StartCoroutine (NeedleMoveBack ());
		}

	}

	IEnumerator NeedleMoveBack()
	{
		yield return new WaitForSeconds (0.5f);
		_sc.particlesEffect ();
		// Back under the tray first, since returnPosition is local to it.
		this.gameObject.transform.SetParent (bottom_tray.transform);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
		yield return new WaitForSeconds(0.26f);
		// The 0.26 s wait lets the 0.25 s tween finish; index 6 is neither 0 nor 5, so tools[5]
		// also slides off.
		_manager.EnableTool (6);
    }



    //Drag Drop
    public void BeginDrag()
	{
		if (this.gameObject.tag != "Untagged") {
			canMove = true;
			this.gameObject.GetComponent<Image> ().enabled = true;
	        this.gameObject.GetComponent<TweenScale>().enabled = false;
			for (int i = 0; i < 5; i++) {
				stitchHints[i].SetActive (true);

			}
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
			// After a sew the needle may still be parented to a stitch, so it returns to the tray
			// before the local tween home.
			this.gameObject.transform.SetParent (bottom_tray.transform);
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
	        this.gameObject.GetComponent<TweenScale>().enabled = true;
			for (int i = 0; i < 5; i++) {
				stitchHints[i].SetActive (false);

			}
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		this.gameObject.GetComponent<Image> ().enabled = false;
    }
}
