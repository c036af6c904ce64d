/*
 * Animates the attached chest image every 1.5 s. It steps through five frames at 0.1 s each, holds
 * for 0.3 s, then steps back through the same five frames. Each sprite path joins chest_loc1,
 * Constans.CHAR_NO, chest_loc2 and the frame number. One cycle takes 0.5 + 0.3 + 0.5 = 1.3 s, so
 * each run ends before the next one starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeartBeat_Animationn : MonoBehaviour {

	Image chest_img;
	public string chest_loc1;
	public string chest_loc2;



	// Use this for initialization
	void Start () {
		chest_img = gameObject.GetComponent <Image> ();
		InvokeRepeating ("ChestAnimation", 0.3f, 1.5f);
	}

	public void ChestAnimation(){
		StartCoroutine ("ChestAnimation_New");
	}

	IEnumerator ChestAnimation_New(){
		for (int i = 1; i < 6; i++) {
			chest_img.sprite = Resources.Load <Sprite> (chest_loc1 + Constans.CHAR_NO + chest_loc2 + i);
			chest_img.enabled = true;
			yield return new WaitForSeconds (0.1f);
		}

		yield return new WaitForSeconds (0.3f);

		for (int i = 5; i > 0; i--) {
			chest_img.sprite = Resources.Load <Sprite> (chest_loc1 + Constans.CHAR_NO + chest_loc2 + i);
			chest_img.enabled = true;
			yield return new WaitForSeconds (0.1f);
		}
	}
}
