/*
 * Acts as the target for the electric shock tool. DisableHint hides the hint and turns off this
 * collider so the target reacts once. It then shows the particles and plays their sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HER_ShockCollider : MonoBehaviour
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

	public void DisableHint ()
	{
		hint.SetActive(false);
		_boxCollider2D.enabled=false;
		EnableParticle();

	}

	public void EnableParticle ()
	{
		particle.SetActive(true);
		_sc.particlesEffect();
	}
}
