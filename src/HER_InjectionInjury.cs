/*
 * Acts as an injury target for the injection tool. Contact with the object named InjectionTool
 * hides the hint and turns off this collider, so it only reacts once. The tool later calls
 * EnableParticle to show particles and play their sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HER_InjectionInjury : MonoBehaviour
{
	public GameObject hint;
	public GameObject particle;
	public BoxCollider2D _boxCollider2D;
	private  SoundController _sc;
	void Start ()
	{
		_sc=FindObjectOfType<SoundController>();
	}


	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject.name=="InjectionTool")
		{
			hint.SetActive(false);
			_boxCollider2D.enabled=false;
		}
	}

	public void EnableParticle ()
	{
		particle.SetActive(true);
		_sc.particlesEffect();
	}
}
