/*
 * Hides its hint object when DisableHint is called, for example by a tool's SendMessage.
 */
using UnityEngine;

public class HER_PipeWall : MonoBehaviour
{
	public GameObject hint;
	// Use this for initialization
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	public void DisableHint ()
	{
		hint.SetActive(false);
	}
}
