/*
 * A draggable knife for a cutting step. Dragging it from the tray hides the tray image, shows its
 * child sprite and makes it follow the pointer, and releasing it tweens it back. Entering the
 * "KnifeCollider" trigger seats it on that collider and locks free dragging. It then tags the
 * child so KnifeDrag can push the knife down and fill the blood and cut images. When the blood
 * fill reaches 1, HS_Tools plays finish particles and runs "Pop". KnifeMoveBack then returns the
 * knife to the tray, enables tool 3 and slides it away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Knife : MonoBehaviour {

	/// <summary>
	/// Parent at Start; KnifeMoveBack re-parents the knife here after the cut.
	/// </summary>
	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;

	private GameObject knife_collider;

	public Image blood_image;
	public Image cut_image;
	/// <summary>
	/// Scene-wide HS_Tools found at Start; it plays particles, runs "Pop" and enables the next
	/// tool.
	/// </summary>
	private HS_Tools _manager;
	public GameObject hint;

	private SoundController _sc;
	private SP_Slowdown _slowdown;

	// Use this for initialization
	void Start () {
		tray_img = gameObject.GetComponent<Image>();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_manager = FindObjectOfType<HS_Tools> ();

		_sc = FindObjectOfType<SoundController> ();
		_slowdown = FindObjectOfType<SP_Slowdown> ();
	
	}
		
	/// <summary>
	/// Only a trigger named exactly "KnifeCollider" counts. Untagging the knife and turning off its
	/// box collider block BeginDrag, Drag and EndDrag and stop a second hit. The knife is
	/// re-parented and moved locally to (44,-30), and tagging the child "MoveToolTag" lets
	/// KnifeDrag take steps.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.name == "KnifeCollider") {
			print ("Knife Collide");
			gameObject.tag = "Untagged";
			hint.SetActive (false);
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent = collider.transform;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (44f, -30f, 0f) , "time", 0.1f ,"islocal",true));
			blood_image.enabled = true;
			cut_image.enabled = true;

			knife_collider = collider.gameObject;
			_sc.PlayCollisionSound ();
			moving_tool.tag = "MoveToolTag";
		}

	}

	/// <summary>
	/// Only a pointer move downward since the previous call, while the blood fill is under 1,
	/// counts as a cut step. LastPosition and previousTime are written on every call, even when
	/// stepping is blocked. LastPosition starts at zero, so the first call only records a baseline.
	/// </summary>
	public void KnifeDrag () {
		blood_image.enabled = true;
		if (moving_tool.tag != "Untagged") 
		{
			
			if (Input.mousePosition.y < LastPosition.y && blood_image.fillAmount < 1f) {
				currentTime = Time.time;
				float duration = currentTime - previousTime;
				print (duration);
			

				// Calls less than 0.005 s apart count as too fast. Two calls in one frame read the
				// same Time.time and give 0. Untagging the child blocks steps, and EnableKnife
				// reopens them after 2 s.
				if (duration < 0.005f) {
					print ("Slow Down");
					moving_tool.tag = "Untagged";
					_slowdown.ShowPopup ();
					Invoke ("EnableKnife",2f);
				} else {
					gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x,
						gameObject.transform.localPosition.y - 3.5f, 0);
					// At 0.0061 per step the blood fill reaches 1 after about 164 steps, with the
					// knife about 574 units lower. At that point the cut fill (0.0055 per step)
					// stands near 0.90.
					blood_image.fillAmount = blood_image.fillAmount + 0.0061f;
					cut_image.fillAmount = cut_image.fillAmount + 0.0055f;
					if (blood_image.fillAmount >= 1f) {
						gameObject.tag = "Untagged";
						_manager.PlayFinishParticles (knife_collider, new Vector3 (0f, -250f, -10f));
						_manager.StartCoroutine ("Pop", gameObject);
						StartCoroutine (KnifeMoveBack ());
					}
				}
			}

		}
		LastPosition = Input.mousePosition;
		previousTime = Time.time;
	}

	private void EnableKnife () {
		moving_tool.tag = "MoveToolTag";
	}

	/// <summary>
	/// Waits 0.5 s, then tweens back to returnPosition over 0.25 s. The slide to x=500, delayed
	/// 0.26 s, starts just after that return ends. Tool 3 is enabled without waiting for either
	/// tween.
	/// </summary>
	private IEnumerator KnifeMoveBack(){
		yield return new WaitForSeconds (0.5f);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25f,"islocal",true));
		Invoke ("ChangeImages", 0.25f);

		_manager.EnableTool (3);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(500f,0,0), "time", 0.25f ,"islocal",true ,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));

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

	private Vector2 LastPosition;
	private float previousTime;
	private float currentTime;
	public void Drag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y,10f));
		
		}

	}

	/// <summary>
	/// ChangeImages at 0.21 s restores the tray image just before the 0.25 s return tween ends.
	/// </summary>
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
