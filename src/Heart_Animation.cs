using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// The patient's heart: a beat of frames loaded from Resources as heart_loc + frame, and the fresh heart
/// (freshHeart_loc) that takes its place. It beats from the start until the vein cuts stop it.
/// </summary>
public class Heart_Animation : MonoBehaviour {

	public string heart_loc;
	public string freshHeart_loc;
	Image heart_img;

	void Awake () {
		heart_img = gameObject.GetComponent <Image> ();
	}

	void Start () {
		StartHeartBeat ();
	}

	public void StartHeartBeat () {
		CancelInvoke ("HeartBeat");
		InvokeRepeating ("HeartBeat", 0f, 0.6f);
	}

	public void StopHeartBeat () {
		CancelInvoke ("HeartBeat");
		StopAllCoroutines ();
		heart_img.sprite = Resources.Load <Sprite> (heart_loc + 1);
	}

	/// <summary>
	/// The new heart on the tray: later beats use the fresh heart's frames.
	/// </summary>
	public void ChangeToFreshHeart () {
		heart_loc = freshHeart_loc;
		heart_img.sprite = Resources.Load <Sprite> (heart_loc + 1);
	}

	/// <summary>
	/// The repaired heart back in the chest after a popup: fresh and beating.
	/// </summary>
	public void ReplaceFreshHeart () {
		ChangeToFreshHeart ();
		StartHeartBeat ();
	}

	void HeartBeat () {
		StartCoroutine (Beat ());
	}

	IEnumerator Beat () {
		// Frames 1 to 3 and back, 0.1 s each.
		for (int i = 1; i < 4; i++) {
			heart_img.sprite = Resources.Load <Sprite> (heart_loc + i);
			yield return new WaitForSeconds (0.1f);
		}
		for (int i = 2; i > 0; i--) {
			heart_img.sprite = Resources.Load <Sprite> (heart_loc + i);
			yield return new WaitForSeconds (0.1f);
		}
	}
}
