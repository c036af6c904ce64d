/*
 * Handles a gel tube that is dragged onto dirt patches tagged _TubeDirt. Pointer-down swaps the
 * stationary sprite for the moveable one and shows the hint. Releasing over no dirt tweens the
 * tube back to rest. A hit attaches the tube to the dirt at a fixed local pose, pops it and sends
 * EnablePaste to the dirt. It then flashes the pressed sprite and returns to rest. After the third
 * hit it reports GelDirtRemoved to the manager instead of unlocking again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class HER_GelTube : MonoBehaviour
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
	public GameObject simpleMoveable;
	public GameObject pressedMoveable;
	private GameObject otherGO;
	/// <summary>
	/// Counts dirt patches hit. MoveBackE reads it to decide between unlocking and finishing.
	/// </summary>
	private int count;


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
	

	public void ObjectDrag ()
	{
		if(canMove&&isBegin)
		{
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
		}
	
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.tag=="_TubeDirt")
		{

			_boxCollider2D.enabled=false;
			// Turns off the dirt's collider so the same patch cannot be counted twice.
			other.gameObject.GetComponent<BoxCollider2D>().enabled=false;
			otherGO=other.gameObject;
			canMove=false;
			count++;
			// Reparenting makes the move and rotation below relative to the dirt patch, so the
			// tube lands in the same spot on every patch.
			gameObject.transform.parent=other.transform;
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-64.5f,86.4F,0f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0F,0f,248.4f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));

			StartCoroutine(PopE());

		}
	}

	IEnumerator PopE ()
	{
		// Waits out the 0.3 s move and rotate before the pop starts.
		yield return new WaitForSeconds(0.3f);

		//Animation Pop
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.2f,1.2f,1.2f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.13f);

		// otherGO holds the dirt stored on contact, and it needs an EnablePaste receiver.
		otherGO.SendMessage("EnablePaste");
		simpleMoveable.SetActive(false);
		pressedMoveable.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		simpleMoveable.SetActive(true);
		pressedMoveable.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		MoveBack();


	}

	public void MoveBack()
	{
		// Locks input during the return. MoveBackE decides whether to unlock it.
		canMove=false;
		StartCoroutine(MoveBackE());
	}

	IEnumerator MoveBackE ()
	{
		// The tube goes back under stationaryParent first, because stationartyPos is tweened as a
		// local position.
		gameObject.transform.parent=stationaryParent.transform;
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0F,0f,0f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("position",stationartyPos,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));

		stationaryGO.SetActive(true);
		moveableGO.SetActive(false);


		yield return new WaitForSeconds(0.5f);

		// With count at 1 or 2, dragging and the collider come back on. The third hit makes count
		// 3, which sends GelDirtRemoved and leaves the tube locked.
		if(count<3)
		{
		canMove=true;
		_boxCollider2D.enabled=true;
		}
		else
		{
			manager.SendMessage("GelDirtRemoved");
		}
		
	}

}
