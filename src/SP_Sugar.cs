/*
 * Runs the sugar meter. Dragging it slides in a hand popup, and dropping it anywhere except
 * "sugarCollider" returns the meter and slides the popup away. On that collider the meter snaps in
 * and shows a blood drop, then counts a displayed reading up from 90 by one every 0.1 s until it
 * reaches a random target. After the reading blinks, the meter returns, an ad is requested and
 * SP_Manager changes the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP_Sugar : MonoBehaviour {

	public Vector3 returnPosition;
	Image tray_img;
	GameObject moving_tool;
	GameObject bottom_tray;
	SP_Manager _manager;
	public GameObject sugarPopup;
	public Text sugar_reading;
	public GameObject blood;
	bool hasPopup;
	int random_reading;
	int clicks;
	bool done;
	public GameObject piston;
	public GameObject medicine;
	SP_Slowdown _slowdown;
	GameObject sugar_collider;
	SoundController _sc;
	private int initial_sugarlevel = 90;
	void Start()
	{
		tray_img = gameObject.GetComponent <Image>();
		moving_tool = gameObject.transform.GetChild(0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<SP_Manager>();
		_slowdown = FindObjectOfType<SP_Slowdown> ();
		_sc = FindObjectOfType<SoundController> ();
	}

	void Update()
	{
		
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.name == "sugarCollider")
		{
			sugar_collider = collider.gameObject;
			// Untagging stops dragging and the return in EndDrag, and disabling the box collider
			// prevents a second entry, so the sequence below runs once.
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;
			moving_tool.tag ="MoveToolTag";
			sugar_reading.enabled = true;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			// Making the collider the first sibling draws it behind its siblings.
			collider.transform.SetAsFirstSibling();
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3(-100,-87,0),"time",0.1f,"islocal",true));
			iTween.RotateTo (gameObject,iTween.Hash("z",318,"time", 0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			// Hint 4 is the same index SP_Injection uses.
			_manager.DisbaleHint(4);
			StartCoroutine("ShowBlood");
		}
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
			StartCoroutine ("HandPopup_comein");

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
			Invoke ("ChangeImages", 0.26f);
			gameObject.GetComponent<TweenScale> ().enabled = true;
			_manager.DisbaleHint (4);
			StartCoroutine ("HandPopup_goback");
		}
	}

	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
	IEnumerator HandPopup_comein()
	{
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (sugarPopup, iTween.Hash ("position", new Vector3 (0, 0, 0), "time", 0.25, "islocal", true));
	}

	IEnumerator HandPopup_goback()
	{
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (sugarPopup, iTween.Hash ("position", new Vector3 (0, 980, 0), "time", 0.25, "islocal", true));
	}

	IEnumerator ShowBlood()
	{
		// The blood scales in after 0.5 s and starts a 0.4 s fade 2 s later; the count begins 0.3
		// s after that.
		yield return new WaitForSeconds (0.5f);
		blood.transform.GetComponent<TweenScale>().enabled = true;
		yield return new WaitForSeconds (2);
		blood.GetComponent<Image> ().CrossFadeAlpha (0,0.4f,true);
		Invoke ("SugarReadingStart", 0.3f);
	}
		
	void SugarReadingStart()
	{
		// Random.Range with ints excludes the upper bound, so the target is 160 to 199. Since the
		// count starts at 90 and rises by exactly one, the equality test in SugarReading is met.
		// Example: a target of 175 takes 85 ticks, about 8.5 s.
		random_reading = Random.Range (160, 200);

		InvokeRepeating ("SugarReading", 0.1f, 0.1f);
	}

	public void SugarReading()
	{
		initial_sugarlevel++;
		sugar_reading.text = initial_sugarlevel.ToString();
		if (random_reading == initial_sugarlevel) 
		{

			CancelInvoke ("SugarReading");
			StartCoroutine ("BlinkReading");
		}
	}
	IEnumerator BlinkReading()
	{
		// Holds the final value for 1 s, then blinks it off and on twice in 0.5 s steps.
		yield return new WaitForSeconds (1f);
		sugar_reading.enabled = false;
		yield return new WaitForSeconds (0.5f);
		sugar_reading.enabled = true;
		yield return new WaitForSeconds (0.5f);
		sugar_reading.enabled = false;
		yield return new WaitForSeconds (0.5f);
		sugar_reading.enabled = true;
		StartCoroutine ("moveback_movingsugar");
	}

	IEnumerator moveback_movingsugar()
	{
		// Finish particles play after 1.5 s. The meter is reparented to the tray before its return
		// tween because returnPosition is local to it.
		yield return new WaitForSeconds (1.5f);
		_manager.PlayFinishParticles (sugar_collider);
		yield return new WaitForSeconds (0.5f);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject,iTween.Hash("position",returnPosition,"time",0.3f,"islocal",true));
		iTween.RotateTo (gameObject,iTween.Hash("z",0,"time",0.3f,"islocal",true));
		yield return new WaitForSeconds (0.3f);
		iTween.MoveTo (sugarPopup, iTween.Hash ("position", new Vector3 (0, 980, 0), "time", 0.4f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		_sc.PlayPopupWooshSound ();
		ChangeImages ();
		ConsoliGSSUtills.logScreen ("Level Complete Ad");
		ConsoliGSSUtills.showAd (2);
		// The 1 s wait lets the popup leave before ChangeScene, which itself waits another 1 s and
		// then fades.
		yield return new WaitForSeconds (1f);
		_manager.ChangeScene ();

	}
}
