/*
 * Attaches the stretcher tray to the stretcher when the tray touches it, and opens or closes the
 * stretcher. Two coroutines step the side pieces apart or together while widening or narrowing the
 * wound and heart images. Opening finishes by enabling tool 5 through the shared HS_Tools manager
 * and sliding the tray away. Closing hides both images, plays particles, parks the side pieces and
 * enables tool 11.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_StrecherCollision : MonoBehaviour {
	

	private GameObject tray_strecher;
	public GameObject s_left;
	public GameObject s_right;
	public Image yellowheart_img;
	public Image openwound_img;
	private HS_Tools _manager;
	private SoundController _sc;
	// Use this for initialization
	void Start () 
	{
		// The parent is captured before OnTriggerEnter2D reparents this object, so the slide-out
		// tween at the end of StrecherAnimation moves the original tray parent.
		tray_strecher = gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();

	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		// Both names must match: only an object named "tray_strecher" reacts, and only to a
		// collider named "StrecherCollider".
		if (collider.name == "StrecherCollider" && gameObject.name == "tray_strecher") 
		{
			print ("Strecher Collision");
			// Clearing the tag and disabling both colliders lets the snap happen once. Reparenting
			// makes the tray follow the stretcher collider.
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
		}
	}
	IEnumerator StrecherAnimation()
	{
		
		// Five steps, half a second apart. Each side moves 34 units outward, for 170 in all. The
		// wound image widens by 5 × 120.6 = 603 and the heart image by 5 × 76.8 = 384.
		for (int i = 0; i < 5; i++) 
		{
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (s_left, iTween.Hash ("position", new Vector3 (s_left.transform.localPosition.x - 34, s_left.transform.localPosition.y, 0),"time",0.1f,"islocal",true));
			iTween.MoveTo (s_right, iTween.Hash ("position", new Vector3 (s_right.transform.localPosition.x + 34, s_left.transform.localPosition.y, 0),"time",0.1f,"islocal",true));
			openwound_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (openwound_img.GetComponent <RectTransform> ().sizeDelta.x + 120.6f, openwound_img.GetComponent <RectTransform> ().sizeDelta.y);
			yellowheart_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (yellowheart_img.GetComponent<RectTransform> ().sizeDelta.x + 76.8f, yellowheart_img.GetComponent <RectTransform> ().sizeDelta.y);
		}
		_manager.EnableTool (5);
		// The 0.26 s delay starts the slide to x = 500 after the EnableTool call and its 0.5 s
		// invoke have been queued.
		iTween.MoveTo (tray_strecher, iTween.Hash ("position", new Vector3 (500f, 0, 0),"time",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));
	}
	IEnumerator CloseStrecher()
	{
		yield return new WaitForSeconds (0.5f);
		// These steps mirror StrecherAnimation with the signs reversed, so an open followed by a
		// close returns both widths to where they started.
		for (int i = 0; i < 5; i++) 
		{
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (s_left, iTween.Hash ("position", new Vector3 (s_left.transform.localPosition.x + 34, s_left.transform.localPosition.y, 0), "time", 0.1f, "islocal", true));
			iTween.MoveTo (s_right, iTween.Hash ("position", new Vector3 (s_right.transform.localPosition.x - 34, s_left.transform.localPosition.y, 0), "time", 0.1f, "islocal", true));
			openwound_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (openwound_img.GetComponent <RectTransform> ().sizeDelta.x - 120.6f, openwound_img.GetComponent <RectTransform> ().sizeDelta.y);
			yellowheart_img.GetComponent<RectTransform> ().sizeDelta = new Vector2 (yellowheart_img.GetComponent<RectTransform> ().sizeDelta.x - 76.8f, yellowheart_img.GetComponent <RectTransform> ().sizeDelta.y);

		}
		openwound_img.enabled = false;
		yellowheart_img.enabled = false;
		_sc.particlesEffect ();
		yield return new WaitForSeconds (0.5f);
		// The side pieces then move to fixed local x positions instead of relative steps.
		iTween.MoveTo (s_left, iTween.Hash ("position", new Vector3 (-916f, s_left.transform.localPosition.y, 0), "time", 0.5f, "islocal", true));
		iTween.MoveTo (s_right, iTween.Hash ("position", new Vector3 (950, s_left.transform.localPosition.y, 0), "time", 0.5f, "islocal", true));
		yield return new WaitForSeconds (0.25f);
		_manager.EnableTool (11);
	}
}
