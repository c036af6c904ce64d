/*
 * Runs the stethoscope tool. Holding it over "StethCollider" starts a CheckBar each physics step
 * to fill SP_Bar, and leaving before the bar is full clears it. When the bar is full, the tool
 * locks onto the collider at local (-83,-28), BarBack is called after 0.5 s, and SP_ECG is brought
 * in 0.5 s later. StethBack returns the tool and enables tool 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP_Steth : MonoBehaviour {

	public Vector3 returnPosition;
	Image tray_img;
	GameObject moving_tool;
	GameObject bottom_tray;
	SP_Bar _bar;
	bool hasCollided;
	bool BarLoaded;
	public GameObject steth_collider;
	SP_Manager _manager;
	SP_ECG _ecg;
	SoundController _sc;

	void Start()
	{
		tray_img = gameObject.GetComponent <Image>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_bar = FindObjectOfType<SP_Bar>();
		_manager = FindObjectOfType<SP_Manager>();
		_ecg = FindObjectOfType<SP_ECG> ();
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		if(collider.name == "StethCollider")
		{
			if(!hasCollided)
			{
				hasCollided = true;
				_bar.BringBar ();
			}
			// Many overlapping CheckBar coroutines result, and BarLoaded lets only the first one
			// that sees a full bar act.
			StartCoroutine (CheckBar ());
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if(collider.name == "StethCollider" && _bar.GetFillAmount() < 1)
		{
			_bar.BarBack ();
			// Only this script's coroutines stop; LoadBar was started on the bar object.
			StopAllCoroutines ();
			_bar.ClearBar ();
			hasCollided = false;
		}
	}

	IEnumerator CheckBar()
	{
		yield return new WaitForSeconds (0.31f);
		_bar.StartCoroutine ("LoadBar",0.01f);
		if (_bar.GetFillAmount () == 1 && !BarLoaded) 
		{
			BarLoaded = true;
			_manager.DisbaleHint (1);
			// Once untagged and without a collider, the tool ignores further drags and triggers,
			// and EndDrag no longer tweens it back.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.tag = "Untagged";
			gameObject.transform.parent = steth_collider.transform;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-83, -28, 0), "time", 0.2f,"islocal",true));
			_manager.StartCoroutine ("Pop", gameObject);

			yield return new WaitForSeconds (0.5f);
			_bar.BarBack ();
			yield return new WaitForSeconds (0.5f);
			// Next tool is not enabled here; StethBack does that, started by name from SP_ECG.
			_ecg.BringECG ();
		}
	}

	IEnumerator StethBack()
	{
		// Waits 0.6 s before the finish particles, then reparents to the tray first because
		// returnPosition is local to it.
		yield return new WaitForSeconds (0.6f);
		_manager.PlayFinishParticles (steth_collider);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject,iTween.Hash("position",returnPosition,"time",0.3f,"islocal",true));
		yield return new WaitForSeconds (0.3f);
		ChangeImages ();
		_manager.EnableTool (2);
	}

	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			canMove = true;
			gameObject.GetComponent<TweenScale> ().enabled = false;
			_manager.ShowHint (1);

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
			_manager.DisbaleHint (1);
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
