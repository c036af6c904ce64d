/*
 * Holds three public counters; no code here reads or changes them.
 */
using UnityEngine;

public class HB_PopupInfo : MonoBehaviour {

	public int sucker_coll;
	public int laser_coll;
	public int dropper_coll;

	void Start () {
	
	}

}
