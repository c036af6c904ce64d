/*
 * Plays the named movie full screen, skippable by input, and 0.7 seconds after Start loads the
 * scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameSplash : MonoBehaviour
{
	public string videoName;
	// Use this for initialization
	void Start ()
	{
		Handheld.PlayFullScreenMovie(videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		StartCoroutine(ShowMM());
	}
	
	IEnumerator ShowMM()
	{
		yield return new WaitForSeconds(0.7f);
		SceneManager.LoadScene(1);
	}
}
