/*
 * Runs a syringe tool that is dragged from a tray onto the patient and then pressed by clicking.
 * Dragging works only while the tool's own tag is not "Untagged". Touching "InjectionCollider"
 * untags the tool and tags the child moving_tool, which is the tag InjectionClick requires. Rushed
 * clicks call SP_Slowdown and rewind the plunger through Reset, and a slow enough fifth click
 * starts InjectionBack, which returns the tool and has SP_Manager run ToolsBack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class SP_Injection : MonoBehaviour {

	/// <summary>
	/// Local position inside the tray parent that the tool tweens back to, both after a missed drop
	/// and after finishing.
	/// </summary>
	public Vector3 returnPosition;
	Image tray_img;
	GameObject moving_tool;
	GameObject bottom_tray;
	SP_Manager _manager;
	public GameObject injection_popup;
	bool hasPopup;
	int clicks;
	bool done;
	public GameObject piston;
	public GameObject medicine;
	SP_Slowdown _slowdown;
	GameObject injection_collider;

	SoundController _sc ;
	float previousTime,currentTime;

	void Start()
	{
		tray_img = gameObject.GetComponent <Image>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<SP_Manager>();
		_slowdown = FindObjectOfType<SP_Slowdown> ();
		_sc = FindObjectOfType<SoundController> ();
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "InjectionCollider")
		{
			injection_collider = collider.gameObject;
			// Untagging stops dragging and the return tween in EndDrag, and disabling the box
			// collider prevents a second trigger. The collider's first child is scaled up only
			// after the 0.3 s snap has ended.
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-87, 184, 0), "time", 0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 204, "time", 0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo (collider.transform.GetChild (0).gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.1f,"islocal",true,"easetype",iTween.EaseType.linear,"delay",0.3f));
			moving_tool.tag ="MoveToolTag";
			_manager.DisbaleHint (4);
		}
	}


	public void InjectionClick()
	{
		if (moving_tool.tag !="Untagged") {  
			
			clicks++;
			currentTime = Time.time;


			// Example with gaps of 0.5 s: clicks 1 to 4 each raise the piston 20 units and shrink
			// the medicine by 0.08, and click 5 finishes without a push. A gap of 0.3 s or less on
			// clicks 1 to 5 resets instead, and a gap between 0.3 and 0.35 s always falls through
			// to a push.
			if(currentTime-previousTime <= 0.3f && (clicks >= 1 && clicks <= 5))
			{
				_slowdown.ShowPopup ();
				StartCoroutine (Reset ());
			} 

			else if(currentTime-previousTime >= 0.35f  && clicks >= 5 && !done)
			{
				
				// Untagging moving_tool first blocks any further clicks while InjectionBack runs.
				moving_tool.tag ="Untagged";
				done = true;
				StartCoroutine (InjectionBack ());
			} 


			else {
				iTween.MoveTo (piston, iTween.Hash ("position", new Vector3 (0, piston.transform.localPosition.y + 20, 0), "time", 0.2f,"islocal",true));
				iTween.ScaleTo (medicine, iTween.Hash ("scale", new Vector3 (1, medicine.transform.localScale.y-0.08f, 0), "time", 0.2f,"islocal",true));
				_sc.PlayInjectionInsertSound ();
			}

			previousTime = currentTime;
		}
	}

	IEnumerator Reset()
	{
		// moving_tool stays untagged through the 0.3 s rewind, so clicks made during it are
		// ignored.
		moving_tool.tag = "Untagged";
		clicks = 0;
		iTween.MoveTo (piston,iTween.Hash("position",new Vector3(0,-157,0),"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (medicine, iTween.Hash ("scale", new Vector3 (1, 0.8f, 1), "time", 0.2f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		moving_tool.tag = "MoveToolTag";
	}

	IEnumerator InjectionBack()
	{
		_manager.PlayFinishParticles (injection_collider);
		yield return new WaitForSeconds (0.5f);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject,iTween.Hash("position",returnPosition,"time",0.3f,"islocal",true));
		iTween.RotateTo (gameObject,iTween.Hash("z",0,"time",0.3f,"islocal",true));
		yield return new WaitForSeconds (0.3f);
		iTween.MoveTo (injection_popup, iTween.Hash ("position", new Vector3 (0, 800, 0), "time", 0.4f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		_sc.PlayPopupWooshSound ();
		ChangeImages ();
		_manager.StartCoroutine ("ToolsBack");

	}
	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			canMove = true;
			gameObject.GetComponent<TweenScale> ().enabled = false;
			_manager.ShowHint (4);
		

			// hasPopup is never cleared here, so the popup slides in on the first drag only.
			if(!hasPopup)
			{
				_sc.PlayPopupDown ();
				iTween.MoveTo (injection_popup, iTween.Hash ("position", new Vector3 (0, 0, 0), "time", 0.4f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
				hasPopup = true;
			}
				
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
			// 0.26 s is just past the 0.25 s return tween, so the tray image comes back once the
			// tool has landed. After a drop on the collider the tag is "Untagged", so nothing here
			// runs.
			Invoke ("ChangeImages", 0.26f);
			gameObject.GetComponent<TweenScale> ().enabled = true;
			_manager.DisbaleHint (4);
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
