/*
 * Start and Update are both empty, so this component does nothing.
 */
using UnityEngine;

public class Sp_SugarMachine : MonoBehaviour
{
	void Start () {

	}

	void Update () {

	}
}
