/*
 * Moves the hand tray in and out with a TweenPosition and a sound. BringTrayWithSkeleton makes the
 * skeleton a draggable tool and then brings the tray in one second later. HS_HeartMachine starts
 * BringTray by its string name, so renaming it breaks that call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_Handtray : MonoBehaviour
{
	#region variables
	public TweenPosition tween;
	public Image heart;
	public GameObject skeleton;
	public Collider2D SkeletonBackCollider;
	private SoundController _sc;
  #endregion

	void Start()
	{
		_sc = FindObjectOfType <SoundController>();
	}
	IEnumerator BringTray(float delay)
	{
		yield return new WaitForSeconds (delay);
		tween.enabled = true;
		tween.PlayForward();
		_sc.PlayJhilriSound ();
	}
	IEnumerator TrayBack(float delay)
	{
		yield return new WaitForSeconds (delay);
		tween.PlayReverse ();
		_sc.PlayJhilriSound ();
		// Returning the tray turns the tray's own collider back on, which BringTrayWithSkeleton
		// turns off.
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;
	}
	public void ChangeHeart()
	{
		heart.GetComponent<Heart_Animation> ().ChangeToFreshHeart();
	}
	public void BringTrayWithSkeleton()
	{
		gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		skeleton.SetActive (true);
		skeleton.GetComponent<BoxCollider2D> ().enabled = true;
		skeleton.tag = "MoveToolTag";
		SkeletonBackCollider.enabled = true;
		StartCoroutine (BringTray (1.0f));
	}
}
