/*
 * Makes the tissue a draggable wiping tool. Each trigger entry with "knife_blood" moves 0.05 of
 * alpha from the blood image to the bloody-tissue image. Once the blood is gone, it pops the tray,
 * plays finish particles, returns the tissue and enables tool 4. An "Untagged" tag blocks all
 * further dragging.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Tissue : MonoBehaviour {

	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;
	private GameObject tissue_collider; 
	public Image blood_img;
	public Image bloodytissue_img;

	Color blood_color;
	Color tissue_color;
	bool wiped;

	private HS_Tools _manager;
	public GameObject hint;
	private SoundController _sc;

	// Use this for initialization
	void Start () 
	{
		tray_img = gameObject.GetComponent <Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = gameObject.transform.parent.gameObject;
		blood_color = blood_img.color;
		tissue_color = bloodytissue_img.color;
		// The tissue image starts enabled but fully transparent, so the alpha steps in
		// OnTriggerEnter2D fade it in.
		tissue_color.a = 0;
		bloodytissue_img.color = tissue_color;
		bloodytissue_img.enabled = true;
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();

	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.name == "knife_blood") 
		{
			tissue_collider = collider.gameObject;
			if (blood_color.a <= 1f) 
			{
				if (!_sc._cottonBudRubbingSound.isPlaying) 
				{
					_sc.PlayCottonBudrubbingSound ();
				}
				// Starting from alpha 1, about twenty entries bring the blood to zero.
				blood_color.a -= 0.05f;
				blood_img.color = blood_color;
				tissue_color.a += 0.05f;
				bloodytissue_img.color = tissue_color;
				// The wiped flag keeps later entries, which push alpha below zero, from repeating
				// the finish.
				if (blood_color.a <= 0 && !wiped) 
				{
					print ("Blood wiped out!");
					hint.SetActive (false);
					wiped = true;
					gameObject.tag = "Untagged";
					_manager.StartCoroutine ("Pop", gameObject);
					_manager.PlayFinishParticles (tissue_collider,new Vector3(0,0,-10));
					StartCoroutine (TissueBack ());
				}
			}
		}
	}
	IEnumerator TissueBack()
	{ 
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25f, "islocal", true));
		// ChangeImages runs as the 0.25 s return tween ends.
		Invoke ("ChangeImages", 0.25f);
		_manager.EnableTool (4);
		// The 0.26 s delay starts this slide to x = 500 after the return tween.
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (500f, 0, 0),"time",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));
	}
	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") 
		{
			gameObject.GetComponent<TweenScale> ().enabled = false;
			gameObject.transform.localScale = Vector3.one;
			tray_img.enabled = false;
			moving_tool.SetActive (true);
			hint.SetActive (true);
		}
	}

	public void Drag()
	{
		if (gameObject.tag != "Untagged") 
		{
			// A z of 10 places the pointer 10 units in front of the main camera.
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f));
		}
	}

	public void EndDrag()
	{
		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled = true;
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.25, "islocal", true));
			// At 0.21 s, just before the 0.25 s return finishes, the tray sprite replaces the
			// dragged tool.
			Invoke ("ChangeImages", 0.21f);
			hint.SetActive (false);
		}
	}
	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.SetActive (false);
	}
}
