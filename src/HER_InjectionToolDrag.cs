/*
 * Handles a syringe used in two phases. First it is dragged onto a target tagged _InjectionInjury,
 * where it attaches at a fixed local pose and pops. After that, upward drags fill the syringe
 * image, push the handle down and fade the target. Once the fill passes 0.7, the target's
 * particles start and the syringe returns to rest. The canMove, isCollided and canInject flags
 * choose the phase. After three targets it sends InjectionDone to the manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class HER_InjectionToolDrag : MonoBehaviour
{
	/// <summary>
	/// True while the syringe can be dragged around. It is false while the syringe is attached and
	/// injecting.
	/// </summary>
	public bool canMove=true;
	private SoundController _soundController;
	public GameObject stationaryParent;
	private Vector3 stationartyPos;
	private BoxCollider2D _boxCollider2D;
	private TweenScale _tweenScaleOfTool;
	public GameObject hint;
	public GameObject stationaryGO;
	public GameObject moveableGO;
	private int count;
	public GameObject injectionHandle;
	private Image imgOfSyrum;
	public GameObject syrumGO;
	private float fillAmountSyrum;
	private bool isCollided;
	private bool isPressed;
	private bool canInject;
	private bool isBegin;
	private Image imgOfother;
	private Vector3 handlePos;
	public GameObject manager;

	private float previousY;
	private float currentY;
	private float previousX;
	private float currentX;

	private float previousTime;
	private float currentTime;

	private float timeDifference;

	private bool slowDown;
	void Start ()
	{
		_tweenScaleOfTool=GetComponent<TweenScale>();
		_soundController = FindObjectOfType<SoundController>();

		_boxCollider2D=GetComponent<BoxCollider2D>();
		imgOfSyrum=syrumGO.GetComponent<Image>();

		// Stores the handle's resting local position so MoveBackE can restore it after each
		// injection.
		handlePos=injectionHandle.transform.localPosition;


	}
	void CanMove ()
	{
		_tweenScaleOfTool.enabled=true;
		canMove=true;
	}

	public void EnableTween ()
	{
		_tweenScaleOfTool.enabled=true;
	}


	
	// Update is called once per frame
	void Update ()
	{

	}

	public void ObjectPointerDown()
	{

		// Only in the injection phase does it record where and when the press started, which
		// ObjectDrag compares against.
		if(isCollided&&canInject)
		{
			previousY=Input.mousePosition.y;
			previousX=Input.mousePosition.x;
			previousTime=Time.time;
		
		}	

	}

	public void ObjectPointerUp()
	{
		if(canMove)
		{
			// A release during the drag phase without a hit sends the syringe back under its
			// parent and turns the collider off until the next drag starts.
			transform.parent=stationaryParent.transform;
			iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			moveableGO.SetActive(false);
			stationaryGO.SetActive(true);
			_boxCollider2D.enabled=false;
			_tweenScaleOfTool.enabled=true;
			hint.SetActive(false);

		}

	}
	
	
	public void ObjectBeginDrag ()
	{
		if(canMove)
		{
			isBegin=true;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
			stationaryGO.SetActive(false);
			moveableGO.SetActive(true);
			// The collider is on only while the syringe is held, so an idle syringe cannot hit a
			// target.
			_boxCollider2D.enabled=true;
			_tweenScaleOfTool.enabled=false;
			hint.SetActive(true);

			// A scale of 0.8 matches the size that PopE settles on.
			transform.localScale=new Vector3(0.8f,0.8f,0.8f);

		}
		if(!canMove&&canInject)
		{
		}
	}

	public void ObjectDrag ()
	{
		if(canMove&&isBegin)
		{
			// The 30-pixel offset raises the syringe above the pointer.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y+30,10));
		}

		// Injection runs only after attaching (canMove false) and after PopE has set canInject.
		if(!canMove&&canInject&&!slowDown)
		{
			currentY=Input.mousePosition.y;
			currentTime=Time.time;

			// Only upward pointer motion counts. Each such event adds 0.01 fill, lowers the target
			// alpha by 0.01 and moves the handle down 1 unit. From 0, about 71 upward events pass
			// the 0.7 threshold.
			if(currentY>previousY)
			{
				
				timeDifference=currentTime-previousTime;
				
				// This check only logs; it does not change the fill amount.
				if(timeDifference<0.015f)
				{
					Debug.Log("SLOW DOWN");
				
				}
				fillAmountSyrum=fillAmountSyrum+0.01f;
				imgOfother.color = new Color(1f,1f,1f, imgOfother.color.a-0.01f);
				
				injectionHandle.transform.localPosition=new Vector3(injectionHandle.transform.localPosition.x,
					injectionHandle.transform.localPosition.y-1f,
					injectionHandle.transform.localPosition.z);
				
				imgOfSyrum.fillAmount=fillAmountSyrum;
				if(fillAmountSyrum>0.7)
				{			
					// Clearing canInject first stops later drag events from filling during the
					// return.
					canInject=false;
					imgOfother.color = new Color(1f,1f,1f, 0f);
					// The target needs an EnableParticle receiver, such as HER_InjectionInjury.
					imgOfother.gameObject.SendMessage("EnableParticle");
					StartCoroutine(MoveBackE());
				}
				
				// The reference point moves only on upward events, so downward motion does not
				// reset it.
				previousY=Input.mousePosition.y;
				previousX=Input.mousePosition.x;
				previousTime=Time.time;
			}
		}
	}

	IEnumerator WaitE ()
	{
		yield return new WaitForSeconds(1f);
		slowDown=false;
		Debug.Log(slowDown);
	}

	public void ObjectEndDrag ()
	{

	}
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.tag=="_InjectionInjury")
		{
			hint.SetActive(false);
			imgOfother=other.gameObject.GetComponent<Image>();
			// Parenting to the target makes the local move and rotation below land at the same
			// place on each target.
			transform.parent=other.transform;
			_boxCollider2D.enabled=false;
			canMove=false;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-87,98f,0f),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,221),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
			count++;
			_soundController.PlayCollisionSound();
			isCollided=true;
			StartCoroutine(PopE());

		}
	}

	IEnumerator PopE ()
	{

		//Animation Pop
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.1f,1.1f,1.1f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0.8f,0.8f,0.8f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);
		// canInject is set only after the pop, about 0.26 s after contact. Drags before then are
		// ignored.
		canInject=true;
	}

	IEnumerator MoveBackE ()
	{
		canMove=false;
		moveableGO.SetActive(false);
		stationaryGO.SetActive(true);

		transform.parent=stationaryParent.transform;

		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5f,"islocal",true));
		iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));


		// Waits out the return tweens before resetting state.
		yield return new WaitForSeconds(1f);

		_boxCollider2D.enabled=false;
		isCollided=false;
		isPressed=false;
		_tweenScaleOfTool.enabled=false;
		canMove=false;

		// With count at 1 or 2, the handle, the fill and the collider are reset and dragging
		// resumes. The third target sends InjectionDone and the syringe stays locked.
		if(count<3)
		{
		isBegin=false;
		canInject=false;

		injectionHandle.transform.localPosition=handlePos;
		_tweenScaleOfTool.enabled=true;
		_boxCollider2D.enabled=true;
		fillAmountSyrum=0f;
		imgOfSyrum.fillAmount=fillAmountSyrum;
		canMove=true;
		}
		else
		{
			manager.SendMessage("InjectionDone");
		}
	}
}
