/*
 * Bare drag handler: while the tag is not Untagged the object follows the pointer, and on release
 * it tweens to its local returnPosition over 0.25 s and invokes ChangeImages at 0.23 s; starting a
 * drag changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class VALVE_TouchTools1 : MonoBehaviour {

	public GameObject   GameManager;
	public Vector3      returnPosition;
	private Image       trayImage;
	private Image       movingImage;
	// Use this for initialization
	void Start () 
	{
        trayImage  = this.gameObject.GetComponent<Image>();
		// Both fields refer to the same Image.
		movingImage = trayImage;

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void BeginDrag()
	{
		if (this.gameObject.tag != "Untagged") 
		{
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
			Invoke ("ChangeImages", 0.23f);

		}
	}

	public void ChangeImages()
	{

	}
}
