/*
 * Runs the pipe and heart-machine step. Pipes slide in one at a time through BringPipe, and a
 * dragged pipe that touches a collider tagged PippeColliderTag docks there and brings in the next
 * one. Docking the pipe named 4 starts the looping heartbeat frames and freshens the heart. It
 * then brings the tray in and enables tool 16, or opens the popup when Constans.GP_NO is 4. In
 * click mode, each clicked pipe is thrown off and counted on HS_Pipes.pipe_no, and the fourth one
 * sends the machine back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HS_HeartMachine : MonoBehaviour
{
	#region variables
	public Image machine_img;
	public TweenPosition tween;
	public GameObject[] pipes;
	string machine_loc;
	private HS_Handtray _tray;
	private HS_Tools _manager;
	public GameObject[] pipe_hints;
	public GameObject[] pipe_clikhints;
	private HS_Pipes _pipe;
	private SoundController _sc;
	private HS_PopupManager _popupManager;
  #endregion

	void Start()
	{
		machine_loc = "Zoom_Gameplay_2/Moving Tools/pipe_machine/machine_";
		_tray = FindObjectOfType <HS_Handtray>();
		_manager = FindObjectOfType <HS_Tools>();
		_pipe = FindObjectOfType <HS_Pipes>();
		_sc = FindObjectOfType <SoundController>();
		_popupManager = FindObjectOfType <HS_PopupManager> ();
	}
	IEnumerator BringMachine(float delay)
	{
		yield return new WaitForSeconds (delay);
		tween.enabled = true;
		tween.PlayForward();
		// The first pipe starts sliding in 0.3 s after the machine tween begins.
		yield return new WaitForSeconds (0.3f);
		BringPipe (0);
	}
	IEnumerator MachineBack(float delay)
	{
		yield return new WaitForSeconds (delay);
		tween.enabled = true;
		tween.PlayReverse ();
		_manager.EnableTool (9);
	}
	public void BringPipe(int pipe_no)
	{	

		pipes [pipe_no].GetComponent<Image> ().enabled = true;
		iTween.MoveTo (pipes [pipe_no], iTween.Hash ("position", new Vector3 (300.0f, 0.0f, 0.0f), "time", 0.35f, "islocal", true));
		pipes [pipe_no].GetComponent<TweenScale> ().enabled = true;
	}

	public void PipeBeginDrag()
	{
		// These loops assume pipe_hints and pipes hold at least four entries.
		for (int i = 0; i < 4; i++) {
			pipe_hints [i].SetActive (true);
		}
	}
	public void PipeDrag(GameObject pipe)
	{
		if (pipe.tag == "MoveToolTag") {
			pipe.GetComponent<TweenScale> ().enabled = false;
			// Stopping the pulse tween partway leaves whatever scale it had reached, so the scale
			// is reset to 1 before the pipe follows the pointer.
			pipe.transform.localScale = new Vector3 (1, 1, 1);
			pipe.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	public void PipeClick(GameObject pipe)
	{
		if (pipe.tag == "ClickToolTag") {
			_pipe.pipe_no++;
			pipe.transform.parent = gameObject.transform;
			iTween.RotateTo (pipe, iTween.Hash ("Z", -300, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.MoveTo (pipe, iTween.Hash ("position", new Vector3 (100.0f, -800.0f, 0.0f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			pipe.transform.GetChild (0).gameObject.SetActive (false);

			_sc.PlayCollisionSound ();
			// pipe_no lives on the HS_Pipes instance, so every pipe clicked through here adds to
			// one shared count.
			if (_pipe.pipe_no == 4) 
			{
				StartCoroutine (MachineBack (0.2f));
				_manager.EnableTool (9);
			}
		}
	}
	public void ChangePipeTags()
	{
		for (int i = 0; i < 4; i++) {
			pipes [i].tag = "ClickToolTag";
			pipes [i].transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "PippeColliderTag") 
		{
			print ("Pipe Collision");
			gameObject.transform.parent = collider.transform;
			gameObject.tag = "Untagged";
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			collider.GetComponent<BoxCollider2D> ().enabled = false;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (-50, -167, 0), "time", 0.1f, "islocal", true));
			// The object's name must parse as an integer, or int.Parse throws. A pipe named 1
			// brings in pipes[1], so each name is the index of the next pipe, and the name 4 marks
			// the last one.
			int pipeNo = int.Parse (gameObject.name);
			if (pipeNo != 4) 
			{
				BringPipe (pipeNo);
			} 
			else 
			{
				// heartbeat_start runs every 0.5 s. Each heartbeat shows frames 1, 2, 2, 1 in 0.05
				// s steps with one extra 0.05 s pause, about 0.25 s in all, so the runs don't
				// overlap.
				InvokeRepeating ("heartbeat_start",0.5f,0.5f);
				_tray.ChangeHeart ();
				_manager.PlayFinishParticles (collider.transform.parent.gameObject, new Vector3 (0.0f, -50.0f, -10.0f));
				if (Constans.GP_NO != 4) {
					_tray.StartCoroutine ("BringTray", 0.2f);
					_manager.EnableTool (16);
				} 
				else
				{

					_popupManager.OpenPopup ();

				}
			}

			collider.transform.GetChild (0).GetComponent<Image> ().enabled = false;
			_manager.StartCoroutine ("Pop", gameObject);
			_sc.PlayCollisionSound ();
		}
	}
	public void heartbeat_start(){

		StartCoroutine ("heartbeat");

	}

	IEnumerator heartbeat()
	{
		for (int i = 1; i < 3; i++) {
			machine_img.sprite=Resources.Load<Sprite>(machine_loc + i);
			machine_img.enabled = true;
			yield return new WaitForSeconds (0.05f);
		}
		yield return new WaitForSeconds (0.05f);
		for (int i = 2; i >0; i--) {
			machine_img.sprite=Resources.Load<Sprite>(machine_loc + i);
			machine_img.enabled = true;
			yield return new WaitForSeconds (0.05f);
		}

	}
}
