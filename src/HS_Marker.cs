/*
 * A draggable marker that draws a line, in the same way as the knife. Dragging from the tray shows
 * the child sprite and follows the pointer, and release tweens it back. Hitting the
 * "MarkerCollider" trigger seats and tilts the marker and hands control to Marker_Drag. Each
 * downward pointer move there lowers the marker and fills the line image. A full line triggers
 * finish particles and "Pop", and MarkerMoveBack returns the marker and enables tool 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Marker : MonoBehaviour {

	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;
	public Image markerline_img;
	private HS_Tools _manager;
	public GameObject hint;
	private GameObject marker_collder;
	private SoundController _sc;

	// Use this for initialization
	void Start () {
		tray_img = gameObject.GetComponent<Image>();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();
	}
		

	/// <summary>
	/// Matched by the exact name "MarkerCollider". The marker moves locally to (60,-92) and tilts
	/// 30 degrees within 0.1 s. Untagging the marker and disabling its collider end free dragging
	/// and repeat hits, and tagging the child opens Marker_Drag.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.name == "MarkerCollider") {
			print ("Marker Collision!");
			hint.SetActive (false);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.tag = "Untagged";
			gameObject.transform.parent = collider.transform;	
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (60f, -92f, 0f) , "time", 0.1f ,"islocal",true));
			iTween.RotateTo(gameObject,iTween.Hash("z",30f,"duration",0.1f));
			moving_tool.tag = "MoveToolTag";
			marker_collder = collider.gameObject;
			_sc.PlayCollisionSound ();
		}
	}

	private Vector2 LastPosition;
	/// <summary>
	/// Steps only on downward pointer moves while the line fill is under 1. At 0.007 per step that
	/// takes about 143 steps and lowers the marker about 500 units. LastPosition starts at zero and
	/// is stored on every call, so the first call cannot step.
	/// </summary>
	public void Marker_Drag()
	{
		if (moving_tool.tag != "Untagged") 
		{
		
			if (Input.mousePosition.y < LastPosition.y && markerline_img.fillAmount < 1f) {
				gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x,
					gameObject.transform.localPosition.y-3.5f, 0);
				markerline_img.fillAmount = markerline_img.fillAmount + 0.007f;
				if(markerline_img.fillAmount >= 1f)
				{
					// Untagging the child stops further steps during the 1 s wait in
					// MarkerMoveBack.
					moving_tool.tag = "Untagged";

					StartCoroutine(MarkerMoveBack());
					_manager.StartCoroutine("Pop",gameObject);
					_manager.PlayFinishParticles (marker_collder ,new Vector3(0f,-250f,-10f));
				}

			}
		}
		LastPosition = Input.mousePosition;

	}

	/// <summary>
	/// After 1 s the marker moves back to returnPosition and its tilt returns to 0, both over 0.25
	/// s. The image swap runs at 0.25 s and the slide to x=500 starts after 0.26 s. Tool 2 is
	/// enabled immediately.
	/// </summary>
	private IEnumerator MarkerMoveBack(){
		yield return new WaitForSeconds (1f);

		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25 ,"islocal",true));
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.25f,"islocal",true));
		Invoke ("ChangeImages", 0.25f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(500f,0,0), "time", 0.25f ,"islocal",true ,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));
		_manager.EnableTool (2);
	}

	public void BeginDrag(){
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = false;
			hint.SetActive (true);
			gameObject.transform.localScale = Vector3.one;
			tray_img.enabled = false;
			moving_tool.SetActive (true);
		}
	}

	public void Drag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y,10f));

		}
	}

	public void EndDrag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = true;
			hint.SetActive (false);
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			Invoke ("ChangeImages", 0.21f);
		}

	}


	private void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}

}
