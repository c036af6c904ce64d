/*
 * Drag handler that swaps images. While the tag is not Untagged, starting a drag hides the
 * object's Image and shows its first child's, the object follows the pointer, and a release tweens
 * it to the local returnPosition over 0.25 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class VALVE_TouchTools2 : MonoBehaviour {

	public GameObject   GameManager;
	public Vector3      returnPosition;
	private Image       trayImage;
	private Image       movingImage;
	// Use this for initialization
	void Start () 
	{
		trayImage  = this.gameObject.GetComponent<Image>();
		movingImage = this.gameObject.transform.GetChild(0).GetComponent<Image>();

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void BeginDrag()
	{
		if (this.gameObject.tag != "Untagged") 
		{
			trayImage.enabled = false;
			movingImage.enabled = true;
		}
	}

	public void Drag()
	{
		if (this.gameObject.tag != "Untagged") 
		{ 
			print("Drag");
			this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
		}

	}

	public void EndDrag()
	{

		if (this.gameObject.tag != "Untagged") 
		{
			iTween.MoveTo(this.gameObject,iTween.Hash("position",returnPosition,"time",0.25,"islocal",true));
			// At 0.23 s, just before the 0.25 s tween ends, the images swap back.
			Invoke ("ChangeImages", 0.23f);

		}
	}

	public void ChangeImages()
	{
		movingImage.enabled = false;
		trayImage.enabled = true;

	}
}
