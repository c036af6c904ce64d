/*
 * Drives a bandage dragged from a bottom tray onto targets tagged BandageColliderTag; the object's
 * tag works as a lock that blocks dragging while a bandage is applied. A hit parents the tool to
 * the target and runs BandageAnimation, which sweeps the tool across while filling the target
 * image. BandageBack then returns it to the tray. On the seventh bandage, HS_Tools shows finish
 * particles and the well-done popup, and GpTimer.BarBack runs unless Constans.GP_NO is 2.
 */
using UnityEngine;
using System.Collections;

public class HS_Bandage : MonoBehaviour {

	GameObject bottom_tray;
	UnityEngine.UI.Image tray_img;
	GameObject moving_tool;
	public Vector3 returnPosition;

	public GameObject[] bandage_hints;
	int bandaged;

	HS_Tools _manager;

	SoundController _sc;

	GpTimer _timer;

	void Start () {
		tray_img = gameObject.GetComponent <UnityEngine.UI.Image>();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;

		_manager = FindObjectOfType <HS_Tools> ();
		_sc =FindObjectOfType<SoundController>();
		_timer = FindObjectOfType <GpTimer> ();
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "BandageColliderTag") {
			print ("Bandage Collider");

			collider.GetComponent <BoxCollider2D>().enabled = false;
			// Turning off the tool's own collider as well keeps it from triggering on other
			// targets while it moves with this one.
			gameObject.GetComponent<BoxCollider2D> ().enabled= false;
			gameObject.tag = "Untagged";

			gameObject.transform.parent = collider.transform;
			
			// Moving the target last among its siblings makes it draw above them.
			collider.transform.SetAsLastSibling();
			
			
			iTween.MoveTo (  gameObject, iTween.Hash ("position", new Vector3 (0, 0, 0),"time", 0.1f,"islocal", true));

			
			StartCoroutine("BandageAnimation",collider.GetComponent <UnityEngine.UI.Image>());
			
			collider.transform.GetChild (0).GetComponent<UnityEngine.UI.Image>().enabled = false;
		}
	}
	
	IEnumerator BandageAnimation(UnityEngine.UI.Image bandage) {
		// Counted before the waits, so the check against 7 below includes this bandage.
		bandaged ++;

		yield return new WaitForSeconds (0.5f);

		iTween.MoveTo (  gameObject, iTween.Hash ("position", new Vector3 (-135,-18,0),"time", 0.1f,"islocal", true,"easetype", iTween.EaseType.linear));
		
		_sc.PlayBandageSound();
		
		yield return new WaitForSeconds (0.1f);

		// Eleven steps of 0.15 add up to 1.65, past fillAmount's maximum of 1, which Image clamps;
		// the fill is already full at the seventh step (1.05).
		for (int i=0; i<11; i++) {
			yield return new WaitForSeconds (0.1f);
			
			bandage.fillAmount+=0.15f;
			iTween.MoveTo (  gameObject, iTween.Hash ("position", new Vector3 (325,35,0),"time", 0.8f,"islocal", true,"easetype", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds (0.3f);
		
		BandageBack ();

		if(bandaged == 7)
		{
			_manager.PlayFinishParticles(bandage.transform.parent.gameObject, new Vector3(0,-130, -10));
			_manager.Invoke ("ShowWellDonePopup",2f);

			if (Constans.GP_NO != 2) {
				_timer.BarBack();
			}
		}
	}
	
	void BandageBack() {
		gameObject.tag = "MoveToolTag";
		gameObject.transform.parent = bottom_tray.transform;
		gameObject.GetComponent<BoxCollider2D> ().enabled= true;
		iTween.MoveTo (  gameObject, iTween.Hash ("position", returnPosition,"time", 0.25f,"islocal", true));
		Invoke ("ChangeImages", 0.25f);
	}
	
	
	public void BeginDrag() {
		if (gameObject.tag != "Untagged") {
		gameObject.GetComponent<TweenScale> ().enabled =false;
		gameObject.transform.localScale = Vector3.one;
		tray_img.enabled = false;
		moving_tool.SetActive (true);
		



		// Shows the first seven entries, so bandage_hints needs at least seven.
		for(int a=0; a<7; a++) {
			bandage_hints[a].SetActive(true);
				}
			}
	}
	
	public void Drag() {
	if (gameObject.tag != "Untagged") {
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			
		}}

	
	public void EndDrag() {
	if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled =true;
			iTween.MoveTo (  gameObject, iTween.Hash ("position", returnPosition,"time", 0.25,"islocal", true));
			Invoke ("ChangeImages", 0.21f);
			for(int a=0; a<7; a++) {
				bandage_hints[a].SetActive(false);
			}
		}
	}

	void ChangeImages() {
		tray_img.enabled = true;
		moving_tool.SetActive (false);
		moving_tool.GetComponent<UnityEngine.UI.Image>().enabled = true;

	}
}
