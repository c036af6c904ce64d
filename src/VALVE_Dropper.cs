/*
 * Runs the dropper step. Dragging swaps the parent tray's sprite to the resource at
 * dropperTrayImgLoc1, and releasing swaps it to dropperTrayImgLoc2. When the object named dropper
 * touches damagedValve, it docks, untags itself so dragging stops, and sets isReady. A later
 * PointerDown shows a drop under the given image, then coroutines hide the drop, return the
 * dropper to the tray and call VALVE_Tools.ChangeScene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Dropper : MonoBehaviour
{
	private VALVE_Tools _manager;
	private SoundController _sc;
	public Vector3 returnPosition;
	private Image tray_img;
	private GameObject bottom_tray;
	public string dropperTrayImgLoc1;
	public string dropperTrayImgLoc2;
	private GameObject valve_Collider;
	public GameObject[] stitchHints;
	private bool isPressed;
	private bool isReady;
	private bool canMove;
	void Start () 
	{
	    tray_img=gameObject.GetComponent<Image>();
	    bottom_tray = gameObject.transform.parent.gameObject;
	    _manager=FindObjectOfType<VALVE_Tools>();
	     _sc=FindObjectOfType<SoundController>();
	}

	void OnTriggerEnter2D(Collider2D collider) 
	{
	    if(collider.name=="damagedValve" && gameObject.name=="dropper")
	    {
	    	isReady=true;
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;
	        gameObject.tag="Untagged";
	        iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(151,198,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        iTween.RotateTo(gameObject,iTween.Hash("z",286,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        gameObject.transform.SetParent(collider.transform);
	        _manager.DisbaleHint(0);
	    }
	}

	public void PointerDown(GameObject image)
	{
		// isPressed is never cleared, so only the first press after docking starts the sequence.
		if(isReady && !isPressed)
		{
			isPressed=true;
			image.transform.GetChild(0).GetComponent<Image>().enabled=true;
			image.transform.GetChild(0).GetComponent<TweenPosition>().enabled=true;
			// The string overload passes image as the coroutine's single argument.
			StartCoroutine("HideDrop",image);
		}
	}

	IEnumerator HideDrop(GameObject image)
	{
		// From the press to ChangeScene takes about 0.8 + 0.5 + 0.26 = 1.56 s.
		yield return new WaitForSeconds(.8f);
		image.transform.GetChild(0).GetComponent<Image>().enabled=false;
		iTween.RotateTo(this.gameObject,iTween.Hash("z",0,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
		StartCoroutine("DropprMoveBack");
	}

	IEnumerator DropprMoveBack()
	{
		_sc.particlesEffect();
		yield return new WaitForSeconds(.5f);
		this.gameObject.transform.SetParent(bottom_tray.transform);
		iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",.25, "islocal",true));
		// Waits just past the 0.25 s return tween before switching scenes.
		yield return new WaitForSeconds(.26f);
		_manager.ChangeScene();
	}

	public void BeginDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			canMove=true;
			tray_img.enabled=true;
			// The sprite is loaded from Resources by path on each drag; transform.parent here is
			// the tray the dropper sits in.
			gameObject.transform.parent.GetComponent<Image>().sprite=Resources.Load<Sprite>(dropperTrayImgLoc1);
			gameObject.transform.parent.GetComponent<TweenScale>().enabled=false;
			_manager.ShowHint(0);
		}
	}
	public void Drag()
	{
		if(gameObject.tag != "Untagged" && canMove)
		gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
	}
	public void EndDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.25, "islocal",true,"easetype",iTween.EaseType.linear));
			// Sets the release sprite 0.01 s after the tween ends.
			Invoke("ChangeImages",.26f);
			gameObject.transform.parent.GetComponent<TweenScale>().enabled=true;
			_manager.DisbaleHint(0);
		}
	}

	void ChangeImages()
	{
		gameObject.transform.parent.GetComponent<Image>().sprite=Resources.Load<Sprite>(dropperTrayImgLoc2);

	}
}
