/*
 * Runs the oxygen mask tool. While the mask is held over "OxygenCollider", every physics step
 * starts a CheckBar that feeds SP_Bar, and leaving before the bar is full clears it and stops
 * those checks. Once a check sees a full bar, the mask locks onto the collider and plays its child
 * particle system. After 3.5 s OxygenBack returns it and enables tool 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP_Oxygen : MonoBehaviour {

	public Vector3 returnPosition;
	Image tray_img;
	GameObject moving_tool;
	GameObject bottom_tray;
	SP_Bar _bar;
	bool hasCollided;
	bool BarLoaded;
	public GameObject oxygen_collider;
	SP_Manager _manager;
	SoundController _sc;

	void Start()
	{
		tray_img = gameObject.GetComponent <Image>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_bar = FindObjectOfType<SP_Bar>();
		_manager = FindObjectOfType<SP_Manager>();
		_sc = FindObjectOfType<SoundController> ();
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		if(collider.name == "OxygenCollider")
		{
			if(!hasCollided)
			{
				// hasCollided makes BringBar and the sound run once per entry; OnTriggerExit2D
				// clears it.
				hasCollided = true;
				_bar.BringBar ();
				_sc.PlayOxygenMaskSound ();
			}
			// Runs on every stay callback, so many CheckBar coroutines overlap, each lagging 0.31
			// s.
			StartCoroutine (CheckBar ());
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.name == "OxygenCollider" && _bar.GetFillAmount() < 1)
		{
			_bar.BarBack ();
			// StopAllCoroutines ends only this script's pending CheckBar coroutines, not LoadBar,
			// which was started on the bar object.
			StopAllCoroutines ();
			_bar.ClearBar ();
			hasCollided = false;
			_sc.StopOxygenMaskSound ();
		}
	}

	IEnumerator CheckBar()
	{
		yield return new WaitForSeconds (0.31f);
		_bar.StartCoroutine ("LoadBar",0.01f);
		// The comparison with 1 is exact. Because overlapping checks keep arriving, BarLoaded lets
		// only the first check that sees a full bar lock the mask.
		if (_bar.GetFillAmount () == 1 && !BarLoaded) {
			_manager.DisbaleHint (0);
			BarLoaded = true;
			gameObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Play ();
			// Disabling the box collider and untagging stop further triggers and dragging while
			// the mask sits on the patient.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.tag = "Untagged";
			gameObject.transform.parent = oxygen_collider.transform;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0), "time", 0.2f,"islocal",true));

			_manager.StartCoroutine ("Pop", gameObject);
			StartCoroutine (OxygenBack ());
			yield return new WaitForSeconds (0.5f);
			_bar.BarBack ();
		}
	}

	IEnumerator OxygenBack()
	{
		yield return new WaitForSeconds (3.5f);
		gameObject.transform.GetChild (1).GetComponent<ParticleSystem> ().Stop();
		_sc.StopOxygenMaskSound ();
		_manager.PlayFinishParticles (oxygen_collider);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject,iTween.Hash("position",returnPosition,"time",0.3f,"islocal",true));
		yield return new WaitForSeconds (0.31f);
		ChangeImages ();
		_manager.EnableTool (1);
	}
	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			canMove = true;
			gameObject.GetComponent<TweenScale> ().enabled = false;
			_manager.ShowHint (0);
		}
	}
	bool canMove;
	public void Drag()
	{
		if (gameObject.tag != "Untagged" && canMove) 
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y,10));
		}
	}

	public void EndDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25,"islocal",true));
			Invoke ("ChangeImages", 0.26f);
			gameObject.GetComponent<TweenScale> ().enabled = true;
			_manager.DisbaleHint (0);
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
