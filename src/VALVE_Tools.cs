/*
 * Steps through the valve tools: each tool script calls EnableTool with the next index when its
 * step ends. EnableTool tags that tool Move, which opens its drag handlers, and slides it on
 * screen with a particle burst. The class also holds shared finish particles, hints and the popup
 * hand-off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VALVE_Tools : MonoBehaviour {

	//General
	public GameObject[] tools;
	public ParticleSystem FinishParticles;
	public ParticleSystem ToolEnableParticle;
	public GameObject[] hints;
	private GameObject tool;
    private HS_PopupManager _popupManager;

    void Start ()
	{
		ConsoliGSSUtills.logScreen ("HeartSurgery-" + Application.loadedLevelName);

		EnableTool (0);
        _popupManager = FindObjectOfType<HS_PopupManager>();
    }
    public void EnableTool(int tool_no)
	{
		// As the last sibling, this tool is drawn above the others in its UI parent.
		tools [tool_no].transform.SetAsLastSibling ();
		tool = tools [tool_no];
		tool.tag = "Move";
		// For every index except 0 and 5 the previous tool slides off to local x 500 after 0.26 s;
		// for example, EnableTool(4) removes tools[3], while EnableTool(5) leaves tools[4].
		if (tool_no != 0 && tool_no != 5) {
			GameObject previousTool = tools [tool_no - 1];
			iTween.MoveTo (previousTool, iTween.Hash ("position", new Vector3 (500, previousTool.transform.localPosition.y, 0f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "delay", 0.26f));
		}
		StartCoroutine (Enable(tool_no));

	}

	IEnumerator Enable(int num)
	{
		yield return new WaitForSeconds (0.5f);
		// This reads the shared tool field, not num, so the latest EnableTool within 0.5 s decides
		// which tool slides in.
		iTween.MoveTo(tool,iTween.Hash("position",new Vector3(0f,tool.transform.localPosition.y,0f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
		ToolEnableParticle.transform.parent = tool.transform;
		ToolEnableParticle.transform.localPosition = new Vector3 (0, 0, -10f);
		ToolEnableParticle.Play ();
		// Tool 5 pulses through its first child's TweenScale, the others through their own.
		if (num == 5) {
			tool.transform.GetChild(0).GetComponent<TweenScale> ().enabled = true;
		} else {
			tool.GetComponent<TweenScale> ().enabled = true;
		}
		// Opaque white shows the sprite untinted.
		tool.GetComponent<UnityEngine.UI.Image> ().color = new Color (1, 1, 1, 1);

	}

	public void PlayFinishParticles(GameObject collider)
	{
		FinishParticles.transform.parent = collider.transform;
		FinishParticles.transform.localPosition = new Vector3 (0, 0, -10f);
		FinishParticles.Play ();

	}

	IEnumerator Pop(GameObject tool)
	{
		Vector3 tool_scale = tool.transform.localScale;
		print ("ToolScale" + tool_scale);
		iTween.ScaleTo (tool, iTween.Hash ("scale", new Vector3 (tool_scale.x+0.15f, tool_scale.y+0.15f, tool_scale.z+0.2f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (tool, iTween.Hash ("scale", new Vector3 (tool_scale.x, tool_scale.y, tool_scale.z), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));

	}

	public void ShowHint(int i)
	{
		hints [i].SetActive (true);
	}

	public void DisbaleHint(int i)
	{
		hints [i].SetActive (false);
	}

    public void ChangeScene()
    {
        // The coroutine is started by name, so CloseHeartAorta must be a coroutine method on
        // HS_PopupManager.
        _popupManager.StartCoroutine("CloseHeartAorta");
    }

}
