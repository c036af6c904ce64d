/*
 * Hands out tools one at a time in the order of the tools array. EnableTool brings the next tool's
 * holder to the front and tags its first child as movable. Half a second later, Enable slides that
 * child in, plays a particle and a sound, and advances tool_no. ToolBack slides a finished tool
 * off to the right.
 */
using UnityEngine;

public class HB_Manager : MonoBehaviour {

	public int tool_no;

	public GameObject[]tools;
	public ParticleSystem FinishParticles;
	public ParticleSystem ToolEnableParticle;

	SoundController _sc;

	public GameObject well_done;

	GameObject tool;

	void Start () {
		_sc =FindObjectOfType<SoundController>();

	}
	
	public void EnableTool () {
		tools [tool_no].transform.SetAsLastSibling();
		tool = tools [tool_no].transform.GetChild (0).gameObject;

		tool.tag = "MoveToolTag";

		Invoke ("Enable", 0.5f);
	}

	void Enable()
	{
		iTween.MoveTo (  tool, iTween.Hash ("position", Vector3.zero,"time", 0.4f,"islocal", true, "easetype", iTween.EaseType.easeOutBack));
		ToolEnableParticle.transform.parent = tool.transform;
		ToolEnableParticle.transform.localPosition = new Vector3(0,0,-10);
		ToolEnableParticle.Play ();
		_sc.PlayToolBeginSound ();
		
		tool.GetComponent<TweenScale> ().enabled = true;
		tool.GetComponent<UnityEngine.UI.Image>().color = Vector4.one;
		
		tool_no++;
	}
	
	
	public void ToolBack(GameObject curr_tool) {
		iTween.MoveTo (  curr_tool, iTween.Hash ("position", new Vector3 (600, 0, 0),"islocal", true, "time", 0.5f, "easetype",iTween.EaseType.easeOutBack,"delay",0.3f));
	}
}
