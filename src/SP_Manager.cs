/*
 * Sequences this scene's tools. EnableTool brings one tool forward and slides the previous one off
 * to x 500, and BringTools and ToolsBack move the first five tools in or out together. The tool
 * scripts call into it to toggle hints and the shared finish particles, and it also owns the scene
 * exits. EnableTool stores its tool in the field tool, which Enable reads 0.5 s later, so two
 * calls within that time both animate the later tool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ConsoliGSS;
using UnityEngine.SceneManagement;
public class SP_Manager : MonoBehaviour {

	public GameObject[] tools;
	public int tool_no;
	public GameObject[] hints;
	public ParticleSystem FinishParticles;
	public ParticleSystem ToolEnableParticle;
	SoundController _sc;

	public GameObject well_done;
	public GameObject stars;
	public GameObject story;
	public GameObject buildings;

	GameObject tool;
	void Start()
	{
		ConsoliGSSUtills.logScreen ("HeartSurgery-"+Application.loadedLevelName);
		ConsoliGSSUtills.showAd (2);

		_sc = FindObjectOfType<SoundController> ();
		_sc.PlayBgMusic ();
	}

	IEnumerator BringTools()
	{
		yield return new WaitForSeconds (0.5f);
		_sc.PlayBgMusic ();
		for(int a=0;a<5;a++)
		{
			iTween.MoveTo (tools[a],iTween.Hash("position",new Vector3(0,tools[a].transform.localPosition.y,0),"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeInOutBack));
		}
		yield return new WaitForSeconds (0.4f);
		EnableTool (0);
	}

	IEnumerator ToolsBack()
	{
		yield return new WaitForSeconds (0.5f);
		for(int a=0;a<5;a++)
		{
			iTween.MoveTo (tools[a],iTween.Hash("position",new Vector3(500,tools[a].transform.localPosition.y,0),"time",0.4f,"islocal",true,"easetype",iTween.EaseType.easeInOutBack));
		}
		yield return new WaitForSeconds (0.4f);
		// EnableTool(5) needs a sixth entry in tools; when GP_NO is 1, its previous tool is
		// tools[4] itself rather than its child.
		EnableTool (5);
	}

	public void EnableTool(int tool_no)
	{
		// Making it the last sibling draws it above the other tools. Example: EnableTool(2) tags
		// the child of tools[2] and, after 0.26 s, slides the child of tools[1] off.
		tools [tool_no].transform.SetAsLastSibling ();
		tool = tools [tool_no].transform.GetChild (0).gameObject;
		tool.tag = "MoveToolTag";
		// Index 0 has no predecessor, so nothing is slid away.
		if (tool_no != 0) {
			GameObject previousTool;
			if (Constans.GP_NO == 1 && tool_no == 5) {
				previousTool = tools [tool_no - 1];
			} else {
				previousTool = tools [tool_no - 1].transform.GetChild (0).gameObject;
			}
			iTween.MoveTo (previousTool, iTween.Hash ("position", new Vector3 (500, previousTool.transform.localPosition.y, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "delay", 0.26f));
		}


		Invoke ("Enable", 0.5f);
	}
			
	void Enable()
	{
		iTween.MoveTo (tool, iTween.Hash ("position", new Vector3 (0, tool.transform.localPosition.y, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		ToolEnableParticle.transform.parent = tool.transform;
		ToolEnableParticle.transform.localPosition = new Vector3 (0, 0, -10);
		ToolEnableParticle.Play ();
		_sc.PlayToolBeginSound ();
		tool.GetComponent<TweenScale>().enabled = true;
		tool.GetComponent<Image>().color = Vector4.one;
	}

	IEnumerator Pop(GameObject tool)
	{
		// The rest scale is captured on entry, so a second Pop started mid-grow would keep the
		// enlarged scale. Example: a scale of (1,1,1) grows toward (1.2,1.2,1.2) and shrinks back,
		// with the shrink starting at 0.13 s, just before the 0.15 s grow ends.
		Vector3 tool_scale = tool.transform.localScale;
		iTween.ScaleTo (tool, iTween.Hash ("scale", new Vector3 (tool_scale.x + 0.2f, tool_scale.y + 0.2f, tool_scale.z+0.2f), "time", 0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.13f);
		iTween.ScaleTo (tool, iTween.Hash ("scale", new Vector3 (tool_scale.x, tool_scale.y, tool_scale.z), "time", 0.15f,"islocal",true,"easetype",iTween.EaseType.linear));
	}

	public void ShowHint(int i)
	{
		// Hint indexes are shared with the tool scripts: 0 by SP_Oxygen, 1 by SP_Steth, and 4 by
		// both SP_Injection and SP_Sugar.
		hints [i].SetActive (true);
	}

	public void DisbaleHint(int i)
	{
		hints [i].SetActive (false);
	}

	public void PlayFinishParticles(GameObject collider)
	{
		// One particle system is reused: it is reparented to the given object and placed at local
		// z -10 there.
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = new Vector3 (0, 0, -10);
		FinishParticles.Play ();
		_sc.particlesEffect ();
	}

	public void ShowWellDonePopup()
	{
		iTween.ScaleTo (well_done, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.3f, "islocal", true,"easetype",iTween.EaseType.easeOutBack));
		_sc.PlayGoodJobSound ();
		stars.SetActive (true);
	}

	public void DoneClick(Button butt)
	{
		// Disabled at once so repeated taps cannot start several loads.
		butt.interactable = false;
		MyUtils.SetBool (MyConstants.LEVEL_2_UNLOCK, true);
		StartCoroutine (BackToSelection ());
		ConsoliGSSUtills.logScreen("GP Ad Shown");
		ConsoliGSSUtills.showAd(2);
	}
	IEnumerator BackToSelection()
	{
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		Application.LoadLevel ("CharacterSelection");
	}

	public void ChangeScene()
	{
		_sc.StopBgMusic ();
		StartCoroutine (ChangeScene_E ());
	}
	IEnumerator ChangeScene_E()
	{
		yield return new WaitForSeconds (1f);
		Fade._Fade.FadeInFadeOut ();
		yield return new WaitForSeconds (0.7f);
		// When GP_NO is 1, no scene is loaded here after the fade.
		if(Constans.GP_NO != 1)
			Application.LoadLevel ("5_HeartTransplant");
	}
}
