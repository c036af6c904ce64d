/*
 * Drag handlers for the clip tray that act only while this object's tag is not Untagged. Dragging
 * moves the child moving tool to the pointer and shows the clip hints. Releasing tweens the tool
 * back to returnPosition and, 0.21 s later, restores the tray image and hides the tool image.
 */
using UnityEngine;
using UnityEngine.UI;

public class HS_Clips : MonoBehaviour
{
	#region variables
	private GameObject bottom_tray;
	private Image tray_img;
	private GameObject moving_tool;
	public Vector3 returnPosition;
	public GameObject[] clip_hints;
  #endregion

	void Start()
	{
		tray_img = gameObject.GetComponent<Image> ();
		moving_tool = gameObject.transform.GetChild (0).gameObject;
		bottom_tray = transform.parent.gameObject;
	}
	public void BeginDrag()
	{
		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled = false;
			moving_tool.GetComponent<Image> ().enabled = true;
			// clip_hints must hold at least 11 entries, or this loop throws an index error; the
			// loop in EndDrag has the same limit.
			for (int i = 0; i < 11; i++) {
				clip_hints [i].SetActive (true);
			}
		}
	}
	public void Drag()
	{
		if (gameObject.tag != "Untagged") {
			moving_tool.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void EndDrag()
	{
		if (gameObject.tag != "Untagged") {
			gameObject.GetComponent<TweenScale> ().enabled = true;
			iTween.MoveTo (moving_tool, iTween.Hash("position",returnPosition,"time",0.25,"islocal", true));
			// ChangeImages is called by its string name, so renaming it silently breaks this call.
			Invoke ("ChangeImages", 0.21f);
			for (int i = 0; i < 11; i++) {
				clip_hints [i].SetActive (false);
			}
		}
	}
	void ChangeImages()
	{
		tray_img.enabled = true;
		moving_tool.GetComponent<Image> ().enabled = false;
	}
}
