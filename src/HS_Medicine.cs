/*
 * A draggable medicine bottle. Starting a drag swings its cap off and shows the bottle, and
 * releasing it restores them. Hitting "MedicineCollider" locks the bottle onto that collider and
 * tilts it. BottleAnimation then pours, with a sound, particles and a fade-in overlay, and lifts
 * the bottle. BottleGoBack waits and plays finish particles, fades the overlay out and recaps the
 * bottle. It then returns the bottle to the tray, enables tool 13 and activates the bandage
 * collider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Medicine : MonoBehaviour {
	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject bottle;
	public Vector3 returnPosition;
	private GameObject medicine_coll;

	public GameObject cap;
	public Image medicine;
	private HS_Tools _manager;

	private SoundController _sc;

	public GameObject medicine_hint;
	public GameObject bandage_collider;

	// Use this for initialization
	void Start () {
		bottom_tray = gameObject.transform.parent.gameObject;
		tray_img = gameObject.GetComponent<Image>();
		bottle = gameObject.transform.GetChild (0).gameObject;
		_manager = FindObjectOfType<HS_Tools> ();
		// A zero-length fade leaves the overlay fully transparent from the start, so the 1.2 s
		// fade-in in BottleAnimation begins from invisible.
		medicine.CrossFadeAlpha (0f, 0f, false);
		_sc = FindObjectOfType<SoundController> ();
	}
		

	/// <summary>
	/// The position is set through anchoredPosition in one step, while the tilt to 40 degrees runs
	/// over 0.5 s. The image on the collider's second child is hidden, so that child order matters.
	/// The pour starts after the 0.5 s wait in BottleAnimation.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.name == "MedicineCollider") {
			print ("Medicine Collision");
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.tag = "Untagged";


			gameObject.transform.parent = collider.transform;


			gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2(110f,-100f);
				iTween.RotateTo(gameObject,iTween.Hash("z",40,"easetype",iTween.EaseType.linear,"time",0.5f,"islocal",true));



			collider.transform.GetChild(1).GetComponent<Image>().enabled = false;
			StartCoroutine("BottleAnimation");

			medicine_coll = collider.gameObject;
		}

	}
	/// <summary>
	/// Plays the particle system on the bottle's first child. After 0.2 s it lifts the bottle
	/// locally to (80,260) over 0.5 s and starts BottleGoBack.
	/// </summary>
	private IEnumerator BottleAnimation(){
		yield return new WaitForSeconds (0.5f);
		print ("Medicine Animation");
		_sc.PlayPyodineSound ();
		medicine.enabled = true;
		medicine.CrossFadeAlpha (1, 1.2f, false);

		bottle.transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (80f, 260f, 0f), "time", 0.5f,"easeType",iTween.EaseType.linear,"islocal",true));
		StartCoroutine ("BottleGoBack");
	}

		 

	/// <summary>
	/// The 1.5 s wait starts together with the 0.5 s lift, so the bottle rests at the top for about
	/// 1 s. The fade-out uses ignoreTimeScale true, so it runs over 3.5 s of real time.
	/// </summary>
	private IEnumerator BottleGoBack()
	{
		yield return new WaitForSeconds (1.5f);
		_manager.PlayFinishParticles (medicine_coll , new Vector3 (0f, 55f, -10f));
		medicine.CrossFadeAlpha (0f, 3.5f, true);

		gameObject.transform.parent = bottom_tray.transform;

		iTween.RotateTo (cap, iTween.Hash ("z", 0, "easetype", iTween.EaseType.easeInOutSine, "time", 0.25f));

		iTween.MoveTo (cap, iTween.Hash ("position", new Vector3 (16f, 94f, 0f), "time", 0.25f, "easeType", iTween.EaseType.linear, "islocal", true));

		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true, "easeType", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash("z",0,"time",0.25,"islocal",true,"easeType",iTween.EaseType.linear));
		_manager.EnableTool (13);
		// Turning on the bandage collider opens the next step once tool 13 is enabled.
		bandage_collider.SetActive (true);
		Invoke ("ChangeImages", 0.25f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(500f,0,0), "time", 0.25f ,"islocal",true ,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));

	}



	/// <summary>
	/// Rotating the cap 45 degrees and moving it to (-160,-52) over 0.3 s shows the bottle as
	/// opened while it is dragged.
	/// </summary>
	public void BeginDrag(){
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = false;
			tray_img.enabled = false;
			bottle.GetComponent<Image> ().enabled = true;
			cap.GetComponent<Image> ().enabled =true;

			iTween.RotateTo (cap, iTween.Hash ("z", 45, "easetype", iTween.EaseType.easeInOutSine, "time", 0.3f));

			iTween.MoveTo (cap, iTween.Hash ("position", new Vector3(-160f , -52f , 0f), "time", 0.3f ,"easeType",iTween.EaseType.linear,"islocal",true));
			medicine_hint.SetActive (true);
		}
	}

	public void Drag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y,10f));

		}
	}

	/// <summary>
	/// Moves the cap back to (15,100). ChangeImages at 0.25 s hides the bottle and cap images once
	/// both tweens end.
	/// </summary>
	public void EndDrag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = true;
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			iTween.MoveTo (cap, iTween.Hash ("position", new Vector3(15f , 100f , 0f), "time", 0.25f ,"easeType",iTween.EaseType.linear,"islocal",true));
			Invoke ("ChangeImages", 0.25f);
			medicine_hint.SetActive (false);
		}

	}
	private void ChangeImages()
	{
		tray_img.enabled = true;
		bottle.GetComponent<Image> ().enabled = false;
		cap.GetComponent<Image> ().enabled =false;
	}
}
