/*
 * Handles dragging the new pipe piece onto the valve. Only the object named bottomNewPipe reacts
 * to damagedValve. It turns off its own collider and its moving child's collider, untags itself,
 * and moves under emptyValve with a short tween. It then hides both attachedClips and tells
 * VALVE_Tools to enable tool 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Patti : MonoBehaviour
{
	public Vector3 returnPosition;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	public GameObject emptyValve;
	private GameObject valve_Collider;
	public GameObject[] attachedClips;
	private VALVE_Tools _manager;
	private SoundController _sc;
	private bool canMove;
	void Start () 
	{
	    tray_img=gameObject.GetComponent<Image>();
	    moving_tool=gameObject.transform.GetChild(0).gameObject;
	    bottom_tray = gameObject.transform.parent.gameObject;
	    _manager=FindObjectOfType<VALVE_Tools>();
	     _sc=FindObjectOfType<SoundController>();
	}

	void OnTriggerEnter2D(Collider2D collider) 
	{
	    if(collider.name=="damagedValve" && gameObject.name=="bottomNewPipe")
	    {
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;
			moving_tool.GetComponent<BoxCollider2D>().enabled=false;
			gameObject.tag="Untagged";
	 		// The piece is parented to emptyValve, not to the collider it hit, so its local target
	 		// (3.1, 1.6) is relative to emptyValve.
	 		gameObject.transform.parent = emptyValve.transform;
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;
	        iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(3.1f,1.6f,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        iTween.RotateTo(gameObject,iTween.Hash("z",357f,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        valve_Collider=collider.gameObject;
	        _manager.DisbaleHint(0);
	        // ChangeImages is not called on this path, so the tray icon stays hidden and the
	        // moving child stays visible on the valve.
	        _manager.EnableTool(5);
	        attachedClips[0].GetComponent<Image>().enabled=false;
	        attachedClips[1].GetComponent<Image>().enabled=false;
	        _sc.PlayCollisionSound();

	    }
	}

	public void BeginDrag()
	{
		if(gameObject.tag != "Untagged")
		{
			tray_img.enabled=false;
			moving_tool.SetActive(true);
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
			iTween.MoveTo(gameObject,iTween.Hash("position",returnPosition,"time",0.25, "islocal",true));
			Invoke("ChangeImages",.26f);
			gameObject.GetComponent<TweenScale>().enabled=true;
			_manager.DisbaleHint(0);
		}
	}

	/// <summary>
	/// Called 0.26 s after a release, just after the 0.25 s return tween, to swap from the dragged
	/// look back to the tray icon.
	/// </summary>
	void ChangeImages()
	{
		tray_img.enabled=true;
		moving_tool.SetActive(false);
	}
}
