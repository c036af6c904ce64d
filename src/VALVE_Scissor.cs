/*
 * Handles two cuts with the scissor tool. Only the object named bottomScissor reacts to
 * damagedValve: it docks on the valve, untags itself so drags stop, and runs ScissorAnimation with
 * 1 for the first cut and 2 for the second, each at its own pose. After the blades animate, the
 * tool returns to the tray. After cut 1, ChangeImages retags it Move and re-enables its collider
 * so it can be dragged again. After cut 2 it stays untagged and VALVE_Tools enables tool 3.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VALVE_Scissor : MonoBehaviour
{
	public Vector3 returnPosition;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private GameObject scissor_Collider;
	private bool hasCollided;
	private bool BarLoaded;
	private VALVE_Tools _manager;
	private bool isFirstTime;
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

	void Update() 
	{
	    
	}

	void OnTriggerEnter2D(Collider2D collider) 
	{
	    if(collider.name=="damagedValve" && gameObject.name=="bottomScissor")
	    {
	    	gameObject.tag="Untagged";
	   		gameObject.transform.parent = collider.transform;
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;
	        // isFirstTime is false only on the first contact, which selects the cut-1 pose (185,
	        // 69) at 66 degrees; the second contact uses (-147, -32) at 229 degrees.
	        if(!isFirstTime)
	        {
	        	isFirstTime=true;
	        	iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(185,69,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        	iTween.RotateTo(gameObject,iTween.Hash("z",66,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));

	        	StartCoroutine("ScissorAnimation",1);
	        }
	        else
	        {
	        	iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-147,-32,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        	iTween.RotateTo(gameObject,iTween.Hash("z",229f,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	 			StartCoroutine("ScissorAnimation",2);

	        }
	        scissor_Collider=collider.gameObject;
	        _manager.DisbaleHint(0);
	        _sc.PlayCollisionSound();
	    }
	}

	IEnumerator ScissorAnimation(int num)
	{
		// The 0.5 s wait lets the 0.2 s docking tweens finish before the blades move.
		yield return new WaitForSeconds(.5f);
		this.moving_tool.transform.GetChild(0).GetComponent<TweenRotation>().enabled=true;
		this.moving_tool.transform.GetChild(1).GetComponent<TweenRotation>().enabled=true;
		
		// Plays four cutting sounds over 0.3 + 0.3 + 0.3 + 0.1 = 1.0 s while both blade children's
		// TweenRotation components run.
		_sc.PlayScissorCuttingSound();
		yield return new WaitForSeconds(.3f);
		_sc.PlayScissorCuttingSound();
		yield return new WaitForSeconds(.3f);
		_sc.PlayScissorCuttingSound();
		yield return new WaitForSeconds(.3f);
		_sc.PlayScissorCuttingSound();
		yield return new WaitForSeconds(.1f);
		this.moving_tool.transform.GetChild(0).GetComponent<TweenRotation>().enabled=false;
		this.moving_tool.transform.GetChild(1).GetComponent<TweenRotation>().enabled=false;
		iTween.RotateTo(gameObject,iTween.Hash("z",0,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
		if(num==1)
		StartCoroutine("MoveBackScissorTemp",num);
		else
		StartCoroutine("MoveBackScissor");
	}

	IEnumerator MoveBackScissorTemp(int num)
	{
		// Return after cut 1: from contact this is 0.5 + 1.0 + 0.5 + 0.31, about 2.3 s, before the
		// tool can be dragged again.
		yield return new WaitForSeconds(.5f);
		_sc.particlesEffect();
		_manager.PlayFinishParticles(scissor_Collider);
		this.gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",.3f, "islocal",true));
		yield return new WaitForSeconds(.31f);
		ChangeImages(num);
		

	}
	IEnumerator MoveBackScissor()
	{
		yield return new WaitForSeconds(.5f);
		_sc.particlesEffect();
		_manager.PlayFinishParticles(scissor_Collider);
		this.gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",.3f, "islocal",true));
		yield return new WaitForSeconds(.31f);
		ChangeImages(2);
		_manager.EnableTool(3);
		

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
			// Invoke cannot pass arguments, so ResetImages supplies 0, which restores the icon
			// without touching the tag or collider.
			Invoke("ResetImages",.26f);
			gameObject.GetComponent<TweenScale>().enabled=true;
			_manager.DisbaleHint(0);
		}
		
	}

	void ResetImages()
	{
		ChangeImages(0);
	}

	/// <summary>
	/// num 1 re-arms the tool for the second cut, since any tag other than Untagged lets the drag
	/// handlers run again; 0 and 2 only swap the images back.
	/// </summary>
	void ChangeImages(int num)
	{
		if(num==1) 
		{
			gameObject.tag="Move";
			gameObject.GetComponent<BoxCollider2D>().enabled=true;
		}
		
		tray_img.enabled=true;
		moving_tool.SetActive(false);

	}
}
