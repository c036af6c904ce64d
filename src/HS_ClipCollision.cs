/*
 * Counts clips placed on targets. Each trigger hit with a collider tagged ClipColliderTag hides
 * this object's image, swaps the target's two child images and turns off the target's collider.
 * The eleventh hit ends the step: it untags and slides away the parent object, moves the two
 * collider objects under skeletonParent and has HS_Tools enable tool 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class HS_ClipCollision : MonoBehaviour
{
	#region variables
	private GameObject tray_clip;
	private int clip;
	private HS_Tools _manager;
	public GameObject clipcoll,pliercoll,skeletonParent;
	private SoundController _sc;
  #endregion

	void Start()
	{
		tray_clip = transform.parent.gameObject; 
		_manager = FindObjectOfType<HS_Tools> ();
		_sc = FindObjectOfType<SoundController> ();
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "ClipColliderTag") 
		{
			print ("clip collision");
			clip += 1;
			gameObject.GetComponent<Image> ().enabled = false;
			collider.transform.GetChild(0).GetComponent<Image> ().enabled = true;
			collider.transform.GetChild(1).GetComponent<Image> ().enabled = false;
			// Turning off the target's collider keeps it from triggering and being counted again.
			collider.GetComponent<BoxCollider2D> ().enabled = false;

			if (clip == 11) 
			{
				tray_clip.tag = "Untagged";
				// Resets this object to its parent's origin once all eleven clips are in.
				gameObject.transform.localPosition = Vector3.zero;
				_manager.EnableTool (14);
				pliercoll.transform.parent = skeletonParent.transform;
				clipcoll.transform.parent = skeletonParent.transform;
				_manager.PlayFinishParticles (collider.transform.parent.gameObject,new Vector3 (0.0f, -120.0f, -10.0f));
				_sc.PlayCollisionSound ();
				iTween.MoveTo (tray_clip, iTween.Hash ("position",new Vector3(500.0f,0.0f,0.0f),"time",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"delay",0.26f));
			}
		}
	}
}
