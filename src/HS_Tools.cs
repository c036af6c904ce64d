/*
 * Runs the surgery scene. At start it plays music, logs the screen, enables tool 0 and picks the
 * character body. EnableTool and Enable share the single tool field, with Enable invoked half a
 * second later. Other scripts call EnableTool, PlayFinishParticles and Pop to advance steps. The
 * done button either unlocks the next gameplay or loads character selection, and both paths log
 * and request an ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HS_Tools : MonoBehaviour {

	public GameObject[] tools;
	public ParticleSystem FinishParticles;
	public ParticleSystem ToolEnableParticle;
	public GameObject well_done;
	public GameObject stars;
	private SoundController _sc;
    private AdsController _ads;
	public GameObject characterBody;
	public GameObject outsideColliders;
	public GameObject cutParent;
	public string charBodyLoc;
	public GameObject gift;

	GameObject tool;
	void Start () {
		_sc = FindObjectOfType <SoundController> ();
		_sc.PlayBgMusic ();
        _ads = FindObjectOfType<AdsController>();
        ConsoliGSSUtills.logScreen("HeartSurgery-" + Application.loadedLevelName);
		EnableTool (0);
		CharBody ();
	}
	void CharBody()
	{
		// Values 1 to 5 select sprite charBodyLoc plus that digit and matching collider offsets.
		// Bodies 1 and 3 share offsets, and so do 4 and 5. Any other value leaves the scene as
		// authored.
		if (Constans.CHAR_NO == 1) {
			characterBody.GetComponent <Image> ().sprite = Resources.Load <Sprite> (charBodyLoc +"1");
			outsideColliders.transform.localPosition = new Vector3 (0, -34, 0);
			cutParent.transform.localPosition = new Vector3 (0, 1, 0);
		} else if (Constans.CHAR_NO == 2) {
			characterBody.GetComponent <Image> ().sprite = Resources.Load <Sprite> (charBodyLoc +"2");
			outsideColliders.transform.localPosition = new Vector3 (0, -74, 0);
			cutParent.transform.localPosition = new Vector3 (0, -39, 0);
		} else if (Constans.CHAR_NO == 3) {
			characterBody.GetComponent <Image> ().sprite = Resources.Load <Sprite> (charBodyLoc +"3");
			outsideColliders.transform.localPosition = new Vector3 (0, -34, 0);
			cutParent.transform.localPosition = new Vector3 (0, 1, 0);
		} else if (Constans.CHAR_NO == 4) {
			characterBody.GetComponent <Image> ().sprite = Resources.Load <Sprite> (charBodyLoc +"4");
			outsideColliders.transform.localPosition = new Vector3 (0, -54, 0);
			cutParent.transform.localPosition = new Vector3 (0, -19, 0);
		} else if (Constans.CHAR_NO == 5) {
			characterBody.GetComponent <Image> ().sprite = Resources.Load <Sprite> (charBodyLoc +"5");
			outsideColliders.transform.localPosition = new Vector3 (0, -54, 0);
			cutParent.transform.localPosition = new Vector3 (0, -19, 0);
		}
	}
		public void EnableTool(int tool_no) {
			// Making the tool the last sibling draws it above the other tool trays.
			tools [tool_no].transform.SetAsLastSibling ();
			tool = tools [tool_no].transform.GetChild (0).gameObject;
			// The tag is what the tool scripts' drag handlers check; "Untagged" blocks dragging.
			tool.tag = "MoveToolTag";
			// Enable reads the tool field when it fires. If EnableTool is called again within 0.5
			// s, both invokes act on the newer tool.
			Invoke ("Enable", 0.5f);
	
		}

	void Enable()
	{
		iTween.MoveTo (tool, iTween.Hash ("position", Vector3.zero, "time", 0.3f, "islocal",true,"easetype",iTween.EaseType.easeOutBack));
		// One particle system is reparented to each enabled tool, so only the latest tool shows
		// the effect.
		ToolEnableParticle.transform.parent = tool.transform;
		ToolEnableParticle.transform.localPosition = new Vector3 (0, 0, -10);
		ToolEnableParticle.Play ();
		_sc.PlayToolBeginSound ();
		tool.GetComponent<TweenScale> ().enabled = true;
		// Vector4.one converts to opaque white, clearing any tint on the tool image.
		tool.GetComponent<Image> ().color = Vector4.one;
	}

	public void PlayFinishParticles(GameObject collider,Vector3 pos)
	{
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = pos;
		FinishParticles.Play ();
		_sc.particlesEffect ();
	}

	/// <summary>
	/// Started by name from other scripts. A scale of 1 grows to 1.15 in x and y (1.2 in z) over
	/// 0.15 s, then returns to 1.
	/// </summary>
	IEnumerator Pop(GameObject tool)
	{
		Vector3 tool_scale = tool.transform.localScale;
		print ("ToolScale" + tool_scale);
		iTween.ScaleTo (tool,iTween.Hash ("scale", new Vector3 (tool_scale.x + 0.15f, tool_scale.y + 0.15f,tool_scale.z + 0.2f),"time",0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (tool,iTween.Hash ("scale",new Vector3 (tool_scale.x, tool_scale.y,tool_scale.z), "time", 0.15f, "islocal", true,"easetype",iTween.EaseType.linear));

	}

	public void ShowWellDonePopup()
	{
		iTween.ScaleTo (well_done, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.3f, "islocal", true,"easetype",iTween.EaseType.easeOutBack));
		_sc.PlayGoodJobSound ();
		stars.SetActive (true);
	}
	public void DoneClick(Button butt)
	{
		butt.interactable = false;
		// Gameplay 5 goes straight back to character selection. The log and ad calls below run on
		// either path.
		if (Constans.GP_NO != 5) {
			UnlockGameplay ();
		} else {
			StartCoroutine (ChangeScene ());
		}
        ConsoliGSSUtills.logScreen("GP Ad Shown");
        ConsoliGSSUtills.showAd(2);
	}
	IEnumerator ChangeScene()
	{
		Fade._Fade.FadeInFadeOut ();
		// The 0.7 s wait lets the fade cover the screen before the level loads.
		yield return new WaitForSeconds (0.7f);
		Application.LoadLevel ("CharacterSelection");
	}
	public void UnlockGameplay()
	{
		// Gameplays 2, 3 and 4 unlock levels 3, 4 and 5. The first time, the flag is saved and the
		// gift replaces the stars without leaving the scene. Later times change scene. Any other
		// gameplay number does nothing here.
		if (Constans.GP_NO == 2) {
			if (!MyUtils.GetBool (MyConstants.LEVEL_3_UNLOCK)) {
				MyUtils.SetBool (MyConstants.LEVEL_3_UNLOCK, true);
				gift.SetActive (true);
				stars.SetActive (false);
			} else 
			{
				StartCoroutine (ChangeScene ());
			}
		} else if (Constans.GP_NO == 3) {
			if (!MyUtils.GetBool (MyConstants.LEVEL_4_UNLOCK)) 
			{
				MyUtils.SetBool (MyConstants.LEVEL_4_UNLOCK, true);
				gift.SetActive (true);
				stars.SetActive (false);
			} else
			{
				StartCoroutine (ChangeScene ());
			}
		} else if (Constans.GP_NO == 4) {
			if (!MyUtils.GetBool (MyConstants.LEVEL_5_UNLOCK)) {
				MyUtils.SetBool (MyConstants.LEVEL_5_UNLOCK, true);
				gift.SetActive (true);
				stars.SetActive (false);
			} else
			{
				StartCoroutine (ChangeScene ());
			}
		}

	}
}
