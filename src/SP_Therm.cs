/*
 * Drives a draggable thermometer tool. BeginDrag swaps the tray icon for the moving child and
 * shows a hint, Drag follows the pointer, and EndDrag tweens the tool back and restores the icon.
 * Touching the object named ThermCollider docks the tool and untags it so the drag handlers ignore
 * it. It then starts a timed chain: the reading counts up to a random target and blinks, the tool
 * returns to the tray, and the manager enables the next tool. Hint and tool indices drop by one
 * when GP_NO is 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SP_Therm : MonoBehaviour
{
	public Vector3 returnPosition;
	private Image tray_img;
	private GameObject moving_tool;
	private GameObject bottom_tray;
	private SP_Manager _manager;
	private int randomNo;
	private int upper_reading;
	public Text ThermText;
	private GameObject therm_collider;
	private SoundController _sc;
	private bool canMove;

	void Start () 
	{
	    tray_img=gameObject.GetComponent<Image>();
	    moving_tool=gameObject.transform.GetChild(0).gameObject;
	    bottom_tray = gameObject.transform.parent.gameObject;
	    _manager=FindObjectOfType<SP_Manager>();
	    _sc=FindObjectOfType<SoundController>();
	}

	void OnTriggerEnter2D(Collider2D collider) 
	{
		if(collider.name=="ThermCollider")
	    {
	        gameObject.tag = "Untagged";
	        gameObject.transform.parent = collider.transform;
	        gameObject.GetComponent<BoxCollider2D>().enabled=false;
	        iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(-70,-50,0),"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        iTween.RotateTo(gameObject,iTween.Hash("z",350,"time",.2f,"islocal",true,"easetype",iTween.EaseType.linear));
	        therm_collider=collider.gameObject;
	        Invoke("ThermTextAnimationStart",.2f);

	        if(Constans.GP_NO!=1)
	        	_manager.DisbaleHint(3);
	        else
	        	_manager.DisbaleHint(2);

	        _sc.PlayCollisionSound();

	    }
	}

	public void ThermTextAnimationStart()
	{
		// Random.Range with ints excludes the upper bound, so the target reading is 90 to 103.
		randomNo=Random.Range(90,104);
	    InvokeRepeating("ThermTextAnimation",.1f,.1f);
	}
	public void ThermTextAnimation()
	{
	    // upper_reading starts at 0 and rises by one every 0.1 s, so it meets the target exactly;
	    // a target of 97 takes about 9.7 s.
	    upper_reading++;
	    ThermText.text=upper_reading.ToString();
	    print(randomNo);
	    
	    if(upper_reading==randomNo)
	    {
	        CancelInvoke("ThermTextAnimation");
	        StartCoroutine("BlinkReading");
	    }
	            
	}

	IEnumerator BlinkReading()
	{
	    
	    // Four 0.4 s off-on cycles make the reading blink for 1.6 s before the tool goes back.
	    for(int i=0;i<4;i++)
	    {
	        yield return new WaitForSeconds(.2f);
	        ThermText.enabled=false;
	        yield return new WaitForSeconds(.2f);
	        ThermText.enabled=true;     
	    }
	    StartCoroutine("ThermBack");
	        
	}

	IEnumerator ThermBack()
	{
	    yield return new WaitForSeconds(.2f);
	    _manager.PlayFinishParticles(therm_collider);
	    this.gameObject.transform.parent = bottom_tray.transform;
	    iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",.30f, "islocal",true));
	    iTween.RotateTo(this.gameObject,iTween.Hash("z",0,"time",.3f, "islocal",true));
	    // Waits for the 0.3 s return tween so the icon swap happens once the tool is back in the
	    // tray.
	    yield return new WaitForSeconds(.3f);
	    ChangeImages();
	    
	    if(Constans.GP_NO!=1)
		_manager.EnableTool(4);
		else
	    _manager.EnableTool(3); 

	}

	public void BeginDrag()
	{
		print("Begin");
		if(gameObject.tag != "Untagged")
		{
			print("Begin=Truw");
			tray_img.enabled=false;
			moving_tool.SetActive(true);
			canMove=true;
			gameObject.GetComponent<TweenScale>().enabled=false;

			if(Constans.GP_NO!=1)
			_manager.ShowHint(3);
			else
			_manager.ShowHint(2);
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
			// Restores the tray icon 0.01 s after the 0.25 s return tween ends.
			Invoke("ChangeImages",.26f);
			gameObject.GetComponent<TweenScale>().enabled=true;
			if(Constans.GP_NO!=1)
			_manager.DisbaleHint(3);
			else
			_manager.DisbaleHint(2);
		}
	}

	void ChangeImages()
	{
		tray_img.enabled=true;
		moving_tool.SetActive(false);
	}
}
