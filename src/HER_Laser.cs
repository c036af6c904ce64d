/*
 * Handles a laser tool dragged over fat targets tagged _HeartFat. Pointer-down swaps in the
 * moveable sprite and shows the hint, and releasing tweens the laser back to rest. Entering a
 * target starts the laser sound and a loop that flickers the laser-on image every 0.1 s. Leaving
 * the target stops the sound and ends the loop. FatRemoved counts each cleared target. On the
 * third, the laser returns to rest and reports FatRemoved to the manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HER_Laser : MonoBehaviour
{
	private SoundController _soundController;
	Image imgOfThis;
	public GameObject stationaryParent;
	public bool canMove;
	public Vector3 stationartyPos;
	public GameObject stationaryGO;
	public GameObject moveableGO;
	private BoxCollider2D _boxCollider2D;
	public GameObject hintParent;
	private TweenScale _tweenScale;
	public GameObject manager;
	private bool isBegin;

	public Image imgLaserOn;
	private bool isEnter;
	private int removeFatCount;
	// Use this for initialization
	void Start ()
	{
		_soundController = FindObjectOfType<SoundController>();
		_boxCollider2D=GetComponent<BoxCollider2D>();
		imgOfThis=GetComponent<Image>();
		_tweenScale=GetComponent<TweenScale>();


	}
	/// <summary>
	/// Re-enables dragging and the idle scale pulse.
	/// </summary>
	void NextPipe ()
	{
		_tweenScale.enabled=true;
		canMove=true;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	public void ObjectPointerDown()
	{

		if(canMove)
		{		
			isBegin=true;
			_tweenScale.enabled=false;
			hintParent.SetActive(true);
			
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			
			stationaryGO.SetActive(false);
			moveableGO.SetActive(true);
		}
	}
	
	public void ObjectPointerUp()
	{
		if(canMove)
		{
			hintParent.SetActive(false);
			
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			_tweenScale.enabled=true;
			iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			
			stationaryGO.SetActive(true);
			moveableGO.SetActive(false);
		}
	}
	
	
	public void ObjectBeginDrag ()
	{
		if(canMove)
		{
		}
		
	}
	public void ObjectDrag ()
	{
		// isBegin is set only by an accepted pointer-down.
		if(canMove&&isBegin)
		{
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
		
	}
	
	public void ObjectEndDrag ()
	{
		
	}


	IEnumerator LaserAnimE ()
	{
		// Each pass shows the image for 0.1 s and hides it for 0.1 s. isEnter is checked only
		// between passes.
		while(isEnter)
		{
			imgLaserOn.enabled=true;
			yield return new WaitForSeconds(0.1f);
			imgLaserOn.enabled=false;
			yield return new WaitForSeconds(0.1f);
		}
	}
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.tag=="_HeartFat")
		{
			isEnter=true;
			// The loop is started by name, so stopping it by name first keeps a re-entry from
			// running two loops at once.
			StopCoroutine("LaserAnimE");
			StartCoroutine("LaserAnimE");
			_soundController.PlayLaserSound();
		}

	}

	void OnTriggerExit2D (Collider2D other)
	{
		if(other.gameObject.tag=="_HeartFat")
		{
			isEnter=false;
			StopCoroutine(LaserAnimE());
			imgLaserOn.enabled=true;
			_soundController.StopLaserSound();
		}
		
	}

	IEnumerator PopE ()
	{
		//Animation Pop
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);

		MoveBack();
	}

	void FatRemoved ()
	{
		Debug.Log("FatRemoved");
		removeFatCount++;
		// Clearing isEnter ends the flicker loop at its next check.
		isEnter=false;
		StopCoroutine(LaserAnimE());
		// The first two calls only stop the flicker. The third makes removeFatCount 3 and sends
		// the laser back.
		if(removeFatCount>2)
		{
			MoveBack();
		}
	}
	public void MoveBack()
	{
		// Dragging stays off after this until NextPipe re-enables it.
		canMove=false;
		StartCoroutine(MoveBackE());
	}
	
	IEnumerator MoveBackE ()
	{
		// stationartyPos is tweened as a local position under the laser's current parent.
		iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
		
		stationaryGO.SetActive(true);
		moveableGO.SetActive(false);
		
		
		yield return new WaitForSeconds(0.5f);


		// This calls the manager's own FatRemoved receiver, not the method of the same name in
		// this class.
		manager.SendMessage("FatRemoved");
		
	}


}
