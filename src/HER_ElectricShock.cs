/*
 * Handles a drag-and-drop tool that locks onto one named target. While canMove is set,
 * pointer-down plays a sound, pauses the idle scale pulse and shows the hint, and dragging makes
 * the tool follow the pointer. Releasing it tweens the tool back to stationartyPos. Touching the
 * object named colliderName ends dragging and snaps the tool to collidedPos. It then pops the tool
 * and reports ElectricShockDone to the manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class HER_ElectricShock : MonoBehaviour
{
	private SoundController _soundController;
	Image imgOfThis;
	public GameObject stationaryParent;
	public bool canMove;
	public Vector3 stationartyPos;
	private BoxCollider2D _boxCollider2D;
	public GameObject hintParent;
	private TweenScale _tweenScale;
	private bool isBegin;
	public string colliderName;
	public Vector3 collidedPos;
	public GameObject manager;
	void Start ()
	{
		_soundController = FindObjectOfType<SoundController>();

		_boxCollider2D=GetComponent<BoxCollider2D>();
		imgOfThis=GetComponent<Image>();
		_tweenScale=GetComponent<TweenScale>();
	}


	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void ObjectPointerDown()
	{

		if(canMove)
		{		
			_soundController.PlayToolBeginSound();
			// isBegin gates ObjectDrag, so a drag only moves the tool after a pointer-down has
			// been accepted.
			isBegin=true;
			_tweenScale.enabled=false;
			hintParent.SetActive(true);

			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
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
		if(canMove&&isBegin)
		{
			// The depth of 10 places the pointer 10 units in front of the main camera before
			// converting it to world space.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
	
	}
	
	public void ObjectEndDrag ()
	{

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Matches the target by GameObject name rather than tag.
		if(other.gameObject.name==colliderName)
		{

			_boxCollider2D.enabled=false;
			canMove=false;
			// The target needs a DisableHint receiver, such as HER_ShockCollider or HER_PipeWall,
			// or SendMessage logs an error.
			other.SendMessage("DisableHint");
			// collidedPos is local to the current parent, unlike the world-space position set
			// while dragging.
			transform.localPosition=collidedPos;
			_soundController.PlayCollisionSound();
			hintParent.SetActive(false);
			_boxCollider2D.enabled=false;

			StartCoroutine(PopE());
		}
	}

	IEnumerator PopE ()
	{
		//Animation Pop
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		// Each 0.13 s wait is a little shorter than its 0.15 s tween, so the shrink begins just
		// before the grow finishes.
		yield return new WaitForSeconds(0.13f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);

		// The manager must have an ElectricShockDone receiver.
		manager.SendMessage("ElectricShockDone");
	}

	public void MoveBack()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
	}

	IEnumerator MoveBackE ()
	{
		yield return new WaitForSeconds(0.5f);
	}

}
