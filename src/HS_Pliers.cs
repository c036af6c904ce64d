/*
 * A draggable pair of pliers that must cut 11 tagged colliders. Each hit seats the pliers on that
 * collider and disables it. PlierAnimation snaps the two jaws, shows the collider's first child
 * and plays two cut sounds, then frees the pliers. The counter picks the 11th cut as the finish.
 * PlierBack then plays particles, re-parents and tags the skeleton, starts the hand tray coroutine
 * and slides the pliers away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Pliers : MonoBehaviour {


	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;
	public GameObject plier1 , plier2;
	/// <summary>
	/// Number of plier colliders cut so far; 11 ends the step.
	/// </summary>
	int collision = 0;

	public GameObject[] plier_hints;
	private TweenRotation tween1 , tween2;
	private GameObject pColliderParent;

	public GameObject skeleton;
	private HS_Handtray _tray;
	private HS_Tools _manager;
	private SoundController _sc;

	void Start () {
		tray_img = gameObject.GetComponent<Image>();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		_tray = FindObjectOfType<HS_Handtray> ();
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();
	}
		

	/// <summary>
	/// Matched by tag, not name. Disabling the hit collider means each one counts once. The pliers'
	/// own collider stays off until PlierAnimation ends, so no overlapping hit can start a second
	/// animation.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "PlierColliderTag") {
			print ("Plier Collide");
			collision++;
			gameObject.tag = "Untagged";
			moving_tool.tag = "Untagged";
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			gameObject.transform.parent = collider.transform;	
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (0f, -100f, 0f) , "time", 0.1f ,"islocal",true));
			StartCoroutine (PlierAnimation (collider.gameObject));
			collider.transform.GetChild(1).GetComponent<Image>().enabled = false;
		}
	}

	/// <summary>
	/// Waits 0.3 s, then moves the collider to the end of its siblings and adds ping-pong rotations
	/// on the jaws, 0 to -17 and 0 to 17 degrees at 0.2 s per leg. Two cut sounds play 0.4 s apart.
	/// After 1.1 s in all, the tweens are destroyed, the child is retagged so Drag follows the
	/// pointer again, and the collider comes back on.
	/// </summary>
	private IEnumerator PlierAnimation(GameObject coll)
	{

		yield return new WaitForSeconds (0.3f);
		coll.transform.SetAsLastSibling ();
		_sc.PlayPlierCutSound ();
		tween1 = plier1.AddComponent<TweenRotation> ();
		tween1.from = new Vector3 (0f ,0f ,0f);
		tween1.to = new Vector3 (0f,0f,-17f);
		tween1.enabled = true;
		tween1.duration = 0.2f;
		tween1.style = UITweener.Style.PingPong;

		tween2 = plier2.AddComponent<TweenRotation> ();
		tween2.from = new Vector3 (0f,0f,0f);
		tween2.to = new Vector3 (0f,0f,17f);
		tween2.enabled = true;
		tween2.duration = 0.2f;
		tween2.style = UITweener.Style.PingPong;
		coll.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		_sc.PlayPlierCutSound ();
		yield return new WaitForSeconds (0.4f);
		Destroy (tween1);
		Destroy (tween2);
		moving_tool.tag = "MovingToolsTag";
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;

		// The parent of the 11th collider is kept in pColliderParent for PlierBack and the
		// particle position.
		if (collision == 11)
		{
			pColliderParent = coll.transform.parent.gameObject;
			_manager.PlayFinishParticles (pColliderParent , new Vector3 (0f, -100f, -10f));
			gameObject.tag = "Untagged";
			moving_tool.tag = "Untagged";
			StartCoroutine(PlierBack());
		}
	}
		

	/// <summary>
	/// After 0.5 s the pliers return to the tray, the skeleton is tagged "MoveToolTag" and moved
	/// under pColliderParent, and BringTray starts with 0.5 as its argument. Waiting a further 0.26
	/// s lets the 0.25 s return finish before the slide to x=500.
	/// </summary>
	private IEnumerator PlierBack(){
		yield return new WaitForSeconds (0.5f);
		gameObject.transform.parent = bottom_tray.transform;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25f,"islocal",true));
		Invoke ("ChangeImages", 0.25f);
		skeleton.tag = "MoveToolTag";
		skeleton.transform.parent = pColliderParent.transform;
		_tray.StartCoroutine ("BringTray", 0.5f);
		yield return new WaitForSeconds (0.26f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(500f,0,0), "time", 0.3f ,"islocal",true ,"easetype",iTween.EaseType.easeInBack));

	}

	public void BeginDrag(){
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = false;
			gameObject.transform.localScale = Vector3.one;
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			// plier_hints needs at least 11 entries, or indexing throws.
			for (int i = 0; i < 11; i++) {
				plier_hints [i].SetActive (true); 
			}
		}
	}

	public void Drag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y,10f));

		}

		// While the pliers object is untagged between cuts, this branch keeps it following the
		// pointer as long as the child carries a tag.
		if (moving_tool.tag != "Untagged") 
		{
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));

		}
	}
	public void EndDrag()
	{
		if (gameObject.tag != "Untagged")
		{
			gameObject.GetComponent<TweenScale> ().enabled = true;

			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			Invoke ("ChangeImages", 0.21f);
			for (int i = 0; i < 11; i++) {
				plier_hints [i].SetActive (false); 
			}

		}
	}

	private void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
