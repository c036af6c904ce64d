/*
 * Drag-and-drop spray tool: while it is dragged its tray icon hides and a child image follows the
 * pointer, and on release it tweens home. When the object named bottomSpray touches damagedValve,
 * it locks itself, sprays the valve three times, returns to the tray and has VALVE_Tools enable
 * tool 1; hint 0 shows only during a drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Spray : MonoBehaviour {

	//General
	private Image tray_img;
	public Vector3 returnPosition;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private GameObject spray_Collider;
	private bool hasCollided;
	private bool BarLoaded;
	public string movingSprayLoc;
	private VALVE_Tools _manager;
	private SoundController _sc;

	private bool canMove;
	void Start ()
	{

		tray_img = this.gameObject.GetComponent<Image> ();
		moving_tool = this.gameObject.transform.GetChild (0).gameObject;

		bottom_tray = this.gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<VALVE_Tools> ();
		_sc = FindObjectOfType<SoundController> ();

	}
	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "damagedValve" && this.gameObject.name == "bottomSpray") {
			// Untagged makes all three drag handlers bail, so the release that follows this
			// contact does not send the tool home mid-animation.
			this.gameObject.tag = "Untagged";
			// With the valve as parent, the local tween target below is measured from the valve.
			this.gameObject.transform.parent = collider.transform;
			this.gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (234, 83, 0), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (this.gameObject, iTween.Hash("z",33f,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear));
			// Kept so SprayBack can place the finish particles on the valve.
			spray_Collider = collider.gameObject; 

			StartCoroutine (SprayAnimation());
			_manager.DisbaleHint (0);
		}
	}


	IEnumerator SprayAnimation()
	{
		// Three pulses follow, each showing sprite 2 with particles and then sprite 1 after 0.2 s;
		// 0.5 + 6 × 0.2 = 1.7 s pass before the tool rotates back.
		yield return new WaitForSeconds (0.5f);
		moving_tool.GetComponent<Image> ().sprite = Resources.Load<Sprite> (movingSprayLoc + "2");
		moving_tool.transform.GetChild (0).GetComponent<ParticleSystem>().Play();
		_sc.PlaySpray ();
		yield return new WaitForSeconds (0.2f);
		moving_tool.GetComponent<Image>().sprite = Resources.Load<Sprite>(movingSprayLoc + "1");
		yield return new WaitForSeconds(0.2f);
		moving_tool.GetComponent<Image> ().sprite = Resources.Load<Sprite> (movingSprayLoc + "2");
		moving_tool.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);

		_sc.PlaySpray ();
		moving_tool.GetComponent<Image>().sprite = Resources.Load<Sprite>(movingSprayLoc + "1");
		yield return new WaitForSeconds(0.2f);
		moving_tool.GetComponent<Image> ().sprite = Resources.Load<Sprite> (movingSprayLoc + "2");
		moving_tool.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);

		_sc.PlaySpray ();
		moving_tool.GetComponent<Image>().sprite = Resources.Load<Sprite>(movingSprayLoc + "1");
		yield return new WaitForSeconds(0.2f);

		iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear));

		StartCoroutine (SprayBack());

	}

	IEnumerator SprayBack()
	{
		yield return new WaitForSeconds (1f);
		_sc.particlesEffect ();
		_manager.PlayFinishParticles (spray_Collider);
		// returnPosition is a local position inside the tray, so the tool is reparented before the
		// local tween starts.
		this.gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",0.3f,"islocal",true));
		// The 0.31 s wait outlasts the 0.3 s tween, so the images swap only after the tool
		// arrives.
		yield return new WaitForSeconds (0.31f);
		ChangeImages ();
		// Index 1 is neither 0 nor 5, so VALVE_Tools also slides tools[0] off to local x 500.
		_manager.EnableTool (1);
    }




    //Drag Drop
    public void BeginDrag()
	{
		if (this.gameObject.tag != "Untagged") {

			tray_img.enabled = false;
			moving_tool.SetActive (true);
			canMove = true;
	        this.gameObject.GetComponent<TweenScale>().enabled = false;
            _manager.ShowHint (0);
        }
	}

	public void Drag()
	{
		if (this.gameObject.tag != "Untagged") {

			if (canMove == true) {
				// A z of 10 sets how far in front of the main camera the pointer is projected.
				this.gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
			}
		}

	}

	public void EndDrag()
	{

		if (this.gameObject.tag != "Untagged") {
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			// 0.26 s lands just after the 0.25 s return tween, so the tray icon reappears once the
			// tool is home.
			Invoke ("ChangeImages", 0.26f);
	        this.gameObject.GetComponent<TweenScale>().enabled = true;
            _manager.DisbaleHint (0);
        }
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
    }
}
