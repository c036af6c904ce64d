/*
 * Handles a clip dragged onto the valve in two placements. Only the object named bottomClip reacts
 * to damagedValve. The first hit shows the first attached clip and briefly hides the dragged clip.
 * The second hit shows the other attached clip, untags the dragged clip so dragging stops, and
 * tells VALVE_Tools to enable tool 2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Clip : MonoBehaviour
{
	public Vector3 returnPosition;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private GameObject clip_Collider;
	public GameObject[] attachedClips;
	private SoundController _sc;
	private bool isFirstTime;
	private VALVE_Tools _manager;
	private bool canMove;

	void Start () 
	{
	    tray_img=gameObject.GetComponent<Image>();
	    bottom_tray = gameObject.transform.parent.gameObject;
	    _manager=FindObjectOfType<VALVE_Tools>();
	     _sc=FindObjectOfType<SoundController>();
	}

	void Update() 
	{
	    
	}

	void OnTriggerEnter2D(Collider2D collider) 
	{
	    if(collider.name=="damagedValve" && gameObject.name=="bottomClip")
	    {
			gameObject.GetComponent<Image>().enabled=false;
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;

	        // isFirstTime becomes true after the first placement, so the else branch handles the
	        // second.
	        if(!isFirstTime)
	        {
	        	isFirstTime=true;
	        	attachedClips[0].GetComponent<Image>().enabled=true;
	        	// The dragged clip's own image and collider stay off for 0.5 s, then EnableClip
	        	// turns them back on so it can be placed again.
	        	StartCoroutine("EnableClip");
	        
			}
			else
			{
				gameObject.tag="Untagged";
				attachedClips[1].GetComponent<Image>().enabled=true;
	        	_manager.EnableTool(2);
			}

	        clip_Collider=collider.gameObject;
	        _manager.DisbaleHint(0);
	        _sc.PlayCollisionSound();

	    }
	}

	IEnumerator EnableClip()
	{
		yield return new WaitForSeconds(.5f);
		this.gameObject.GetComponent<Image>().enabled=true;
		this.gameObject.GetComponent<BoxCollider2D>().enabled=true;
	}

	public void BeginDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			canMove=true;
			gameObject.GetComponent<TweenScale>().enabled=false;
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
			// After the second placement the clip is untagged, so it ignores drags and stays
			// hidden where it is.
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.25, "islocal",true));
			Invoke("ChangeImages",.26f);
			gameObject.GetComponent<TweenScale>().enabled=true;
			_manager.DisbaleHint(0);
		}
	}

	void ChangeImages()
	{
	}
}
