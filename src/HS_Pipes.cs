using UnityEngine;

/// <summary>
/// Holds a pipe index. There is no behaviour here.
/// </summary>
public class HS_Pipes : MonoBehaviour {

	public int pipe_no;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
