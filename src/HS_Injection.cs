/*
 * Drives the injection tool. The tool is dragged as a whole and docks when it touches the object
 * named InjectionCollider. Docking untags it, which stops the drag handlers, and tags its child
 * MoveToolTag, so presses push the piston. Presses 0.3 s apart or less before the fifth show the
 * slow-down popup and reset. A fifth or later press spaced more than 0.3 s finishes the step once:
 * it returns the tool to the tray, enables tool 1 and, unless Constans.GP_NO is 2, calls
 * GpTimer.BringBar after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Injection : MonoBehaviour
{
	#region variables
	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;
	GameObject injection_collider;
	public GameObject piston,hint;
	private HS_Tools _manager;
	private SoundController _sc;
	SP_Slowdown _slowdown;
	GpTimer _timer;
	float previousTime;
	float currentTime;
	int clicks;
	bool done;
 #endregion

	void Start()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray =  transform.parent.gameObject;
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType <SoundController>();
		_slowdown = FindObjectOfType <SP_Slowdown>();
		_timer=FindObjectOfType<GpTimer>();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "InjectionCollider")
		{
			print ("Injection Collision");
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.SetParent (collider.transform);
			gameObject.tag = "Untagged";
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (98.0f, -107.0f, 0.0f), "time", 0.1f, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 30.0f, "duration", 0.1f));
			hint.SetActive (false);
			injection_collider = collider.gameObject;
			_sc.PlayCollisionSound ();
			moving_tool.tag = "MoveToolTag";
		}
	}
	public void InjectionClick()
	{
		if (moving_tool.tag != "Untagged") {
			clicks++;
			currentTime = Time.time;
			// Example: presses at 1.0, 1.5, 2.0 and 2.5 s each push the piston 15 units, and a
			// fifth at 3.0 s completes the step. A fifth press at 2.7 s falls to the last branch
			// and only pushes again.
			if (currentTime - previousTime <= 0.3f && (clicks >= 1 && clicks < 5)) {
				_slowdown.ShowPopup ();
				StartCoroutine (Reset ());
			} else if (currentTime - previousTime > 0.3f && (clicks >= 5 && !done)) {
				moving_tool.tag = "Untagged";
				done = true;
				StartCoroutine (InjectionBack ());
			} else {
				iTween.MoveTo (piston, iTween.Hash ("position",new Vector3(0.0f,piston.transform.localPosition.y+15.0f,0.0f),"time",1.0f,"islocal", true));
				_sc.PlayInjectionInsertSound ();
			}
			// Updated on every accepted press, including those that reset, so timing is always
			// measured from the last one.
			previousTime = currentTime;
		}
	}
	IEnumerator Reset()
	{  
		// Untagging the child for 0.3 s makes InjectionClick ignore presses while the piston drops
		// to y -127 and the count restarts from zero.
		moving_tool.tag = "Untagged";
		clicks = 0;
		iTween.MoveTo (piston, iTween.Hash ("position",new Vector3(0.0f,-127.0f,0.0f),"time",0.2f,"islocal", true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		moving_tool.tag = "MoveToolTag";
	}
	IEnumerator InjectionBack()
	{
		_manager.PlayFinishParticles (injection_collider, new Vector3 (0.0f, 0.0f, -10.0f));
		yield return new WaitForSeconds (1.0f);
		gameObject.transform.SetParent (bottom_tray.transform);
		iTween.MoveTo (gameObject, iTween.Hash ("position",returnPosition,"time",0.25,"islocal", true));
		iTween.RotateTo (gameObject, iTween.Hash ("z", 0.0f, "time", 0.25f, "islocal", true));
		Invoke ("ChangeImages", 0.26f);
		// The 0.26 s delay lets the return move and ChangeImages finish before the tool slides off
		// to local x 500.
		iTween.MoveTo (gameObject, iTween.Hash ("position",new Vector3(500.0f,0.0f,0.0f),"time",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));
		_manager.EnableTool (1);
		if (Constans.GP_NO != 2) {
			_timer.Invoke ("BringBar", 1f);
		}

	}
	public void BeginDrag()
	{
		
		if (gameObject.tag != "Untagged") {
            gameObject.GetComponent<TweenScale>().enabled = false;
			gameObject.transform.localScale =Vector3.one;
            tray_img.enabled = false;
			moving_tool.SetActive (true);
			hint.SetActive (true);
		}
	}
	public void Drag()
	{
		if (gameObject.tag != "Untagged") {
			// The whole object, not the child tool, follows the pointer here.
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void EndDrag()
	{
		
		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled = true;
			iTween.MoveTo (gameObject, iTween.Hash("position",returnPosition,"time",0.25,"islocal", true));
			Invoke ("ChangeImages", 0.21f);
			hint.SetActive (false);
		}
	}
	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
