/*
 * Drives the tongs through three stages, chosen by the name of the collider they touch.
 * "TongCollider" grips the bad heart, and "Handtray" leaves it on the hand tray and resets the
 * tongs. "TongMassageCollider" squeezes the heart until it beats. Dragging is gated by two tags.
 * This object's tag allows the first pick-up. The moving_tool tag, set in AfterCollision, keeps
 * the tongs following the pointer while carrying the heart. HS_Handtray and HS_HeartMachine
 * coroutines are started here by name, with delays, to bring in the tray and machine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Tongs : MonoBehaviour {

	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject tong_inpos;
	public Vector3 returnPosition;
	public GameObject bad_heart;
	public Collider2D TongMassgeHeartCollider;
	private HS_Handtray _tray;
	private HS_HeartMachine _heartmachine;
	private Heart_Animation _heartani;
	bool collided;
	private HS_Tools _manager;
	private SoundController _sc;
	public GameObject tong_hint;
	// Use this for initialization
	void Start () 
	{
		tray_img = gameObject.GetComponent <Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		// tong_inpos holds the gripping sprite. The code swaps it with moving_tool's open sprite
		// whenever the tongs close or reopen.
		tong_inpos = moving_tool.transform.GetChild (0).gameObject;
		_tray = FindObjectOfType<HS_Handtray> ();
		_heartmachine = FindObjectOfType<HS_HeartMachine> ();
		_heartani = bad_heart.GetComponent<Heart_Animation> ();
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "TongCollider") {
			print ("Tong Collision");
			// After this branch, BeginDrag and EndDrag do nothing. Drag still follows the pointer
			// once AfterCollision tags moving_tool.
			collided = true;
			gameObject.tag = "Untagged";
			collider.GetComponent<BoxCollider2D>().enabled = false;
			tong_inpos.GetComponent<Image>().enabled = true;
			moving_tool.GetComponent<Image>().enabled = false;
			gameObject.transform.parent = collider.transform;
			// A negative x scale mirrors the tongs, matching the scale set in BeginDrag.
			gameObject.transform.localScale = new Vector3 (-1, 1, 1);
			iTween.RotateTo (gameObject, iTween.Hash ("z", 255, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-93, 66.0f, 0), "time", 0.2f, "islocal", true));
			// AfterCollision runs just after the 0.2 s rotate and move tweens end.
			Invoke ("AfterCollision", 0.25f);
			_tray.StartCoroutine ("BringTray", 0.5f);
			tong_hint.SetActive (false);
		}

		else if (collider.name == "Handtray") {
			print ("Tong Tray Collision");
			// Untagging moving_tool ends the carry-drag in Drag.
			moving_tool.tag = "Untagged";
			GetComponent<BoxCollider2D>().enabled = false;
			collider.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.transform.parent = collider.transform;
			StartCoroutine (PutHeartOnTray ());
			_sc.PlayMetalSound ();
		} 
		else if (collider.name == "TongMassageCollider") 
		{
			print ("Tong Massasge Collision");
			gameObject.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent = collider.transform;
			moving_tool.GetComponent<Image>().enabled = false;
			tong_inpos.GetComponent<Image>().enabled = true;
			iTween.RotateTo (gameObject, iTween.Hash ("z", 260, "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-102f, 97, 0), "time", 0.2f, "islocal", true,"easetype",iTween.EaseType.linear));
			StartCoroutine (MassageHeart ());
			tong_hint.SetActive (false);
		}
	}
	/// <summary>
	/// Three seconds of squeezing start the beat; the finish effects come two seconds later and the
	/// pipes turn clickable one second after that.
	/// </summary>
	IEnumerator MassageHeart()
	{
		tong_inpos.GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds (3);
		_heartani.StartHeartBeat ();
		_sc.PlayHeartBeat ();
		tong_inpos.GetComponent<TweenScale> ().enabled = false;
		yield return new WaitForSeconds (2);
		_manager.PlayFinishParticles(TongMassgeHeartCollider.gameObject, new Vector3 (0, 0, -10));
		TongBack ();
		yield return new WaitForSeconds (1);
		_heartmachine.ChangePipeTags ();


	}
	IEnumerator PutHeartOnTray()
	{
		
		yield return new WaitForSeconds (0.1f);
		iTween.RotateTo (gameObject, iTween.Hash ("z", 340, "time", 0.5f, "islocal", true));
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-80, 70, 0), "time", 0.5f, "islocal", true));
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (-0.7f, 0.7f, 0.7f), "time", 0.5f, "islocal", true));
		_tray.StartCoroutine ("TrayBack", 0.3f);
		_heartmachine.StartCoroutine ("BringMachine", 1f);
		yield return new WaitForSeconds (3);
		// The heart moves to this object's current parent, the hand tray set by OnTriggerEnter2D,
		// so it stays there. The tongs reset off-screen under the bottom tray.
		bad_heart.transform.parent = gameObject.transform.parent;
		bad_heart.transform.SetAsFirstSibling ();
		gameObject.transform.parent = bottom_tray.transform;
		gameObject.transform.localPosition = new Vector3 (-500, 0, 0);
		gameObject.transform.localScale = new Vector3 (1, 1, 1);
		gameObject.transform.localRotation = Quaternion.Euler (Vector3.zero);
		ChangeImages ();
		yield return new WaitForSeconds (5);
		// Re-enabling the massage collider and this collider lets the third stage trigger.
		TongMassgeHeartCollider.enabled = true;
		GetComponent<BoxCollider2D>().enabled = true;
	}
	void TongBack()
	{
		gameObject.transform.SetParent (bottom_tray.transform);
		tong_inpos.GetComponent<Image>().enabled = false;
		moving_tool.GetComponent<Image>().enabled = true;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.3f, "islocal", true));
		iTween.RotateTo (gameObject, iTween.Hash ("z",0, "time", 0.3f, "islocal", true));
		iTween.MoveTo (moving_tool, iTween.Hash ("position", Vector3.zero, "time", 0.3f, "islocal", true));
		iTween.RotateTo (moving_tool, iTween.Hash ("z",0, "time", 0.3f, "islocal", true));
		Invoke ("ChangeImages", 0.31f);
		// The 0.31 s delay starts this slide off to x = 500 after the 0.3 s return tweens.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (500f, 0, 0),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"delay",0.31f));
	}
	void AfterCollision()
	{
		bad_heart.transform.parent = gameObject.transform;
		// The mirrored scale and 75° rotation place the heart in the tongs' jaws.
		// SetAsFirstSibling draws it behind the tong sprites.
		bad_heart.transform.localScale = new Vector3 (1, -1, 1);
		bad_heart.transform.localRotation = Quaternion.Euler (new Vector3 (0,0,75));
		bad_heart.transform.SetAsFirstSibling ();
		moving_tool.tag = "MoveToolTag";
	}
	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			gameObject.GetComponent<TweenScale> ().enabled = false;
			gameObject.transform.localScale = new Vector3 (-1, 1, 1);
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			tong_hint.SetActive (true);
		}
	}

	public void Drag()
	{
		if (gameObject.tag != "Untagged") 
		{
			gameObject.transform.position =  Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
		}
		// This second check is the carry mode: moving_tool is tagged while the tongs hold the
		// heart, even though this object is untagged.
		if (moving_tool.tag != "Untagged") 
		{
			gameObject.transform.position =  Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
		}
	}

	public void EndDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			gameObject.GetComponent<TweenScale> ().enabled = true;
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			Invoke ("ChangeImages", 0.21f);
			tong_hint.SetActive (false);
		}
	}
	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
		moving_tool.GetComponent<Image>().enabled = true;
		// Resets to the open-tongs sprite so the next pick-up shows the right image.
		tong_inpos.GetComponent<Image>().enabled = false;
	}
}
