/*
 * Slides the popup at a tapped index into view and hides that index's hint. Half a second later it
 * asks HB_Manager to enable its next tool. PopupBack is called by name from HB_Dropper; it slides
 * the same popup away and starts a coroutine on HS_PopupManager.
 */
using UnityEngine;

public class HB_Artery : MonoBehaviour {

	public GameObject[]popups;
	public GameObject[]hints;

	HB_Manager _toolManager;
	HS_PopupManager _popupManager;
	SoundController _sc;
	
	/// <summary>
	/// Remembers the popup opened by TapArtery so that PopupBack moves the same one.
	/// </summary>
	GameObject popup;

	void Start () {
		_toolManager = FindObjectOfType <HB_Manager> ();
		_popupManager = FindObjectOfType <HS_PopupManager> ();
		_sc =FindObjectOfType<SoundController>();
	}
	
	public void TapArtery(int index) {
		popup = popups[index];
		hints[index].SetActive(false);
		iTween.MoveTo (  popup, iTween.Hash ("position", Vector3.zero,"time", 0.4f,"islocal", true, "easetype", iTween.EaseType.easeOutBack));
		_toolManager.Invoke ("EnableTool",0.5f);
		transform.GetChild (0).gameObject.SetActive(false);
		_sc.PlayPopupWooshSound();
	}

	void PopupBack()
	{
		iTween.MoveTo (  popup, iTween.Hash ("position", new Vector3 (0, 1000, 0),"time", 0.4f,"islocal", true, "easetype", iTween.EaseType.easeInBack));
		_popupManager.StartCoroutine ("CloseHeartBlockPopup");
		_sc.PlayPopupWooshSound();
	}
}
