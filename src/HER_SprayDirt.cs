/*
 * Plays the end of one spray-dirt spot: HintRemoved turns off its collider and hint, then
 * ImageFadeOut fades the image to transparent over one second and, one second later, shows the
 * particle and plays its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class HER_SprayDirt : MonoBehaviour {

    public GameObject hint;
    public GameObject particle;
    public BoxCollider2D _boxCollider2D;
    public Image imgOfThis;
    private SoundController _sc;

    // Use this for initialization
    void Start () {
        _sc = FindObjectOfType<SoundController>(); 
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void HintRemoved(){
        _boxCollider2D.enabled = false;
        hint.SetActive(false);
    }

    public void ImageFadeOut(){
        imgOfThis.CrossFadeAlpha(0f, 1f, true);
        Invoke("EnableParticle", 1);
    }

    public void EnableParticle(){
        particle.SetActive(true);
        _sc.particlesEffect();
    }
}
