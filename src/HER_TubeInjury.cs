/*
 * Clears one tube injury when EnablePaste is called: plays a sound, hides the hint, shows the
 * paste, fades both images out over 1.5 s, then shows the particle and plays its sound as the fade
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class HER_TubeInjury : MonoBehaviour {

    public GameObject hint;
    public GameObject particle;
    public BoxCollider2D _boxCollider2D;
    public Image imgOfThis;
    public Image imgOfPaste;
    private SoundController _sc;

    // Use this for initialization
    void Start () {
        _sc = FindObjectOfType<SoundController>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void EnableParticle()
    {
        particle.SetActive(true);
        _sc.particlesEffect();
    }

    public void EnablePaste(){
        _sc.PlayPyodineSound();
        hint.SetActive(false);
        imgOfPaste.gameObject.SetActive(true);
        imgOfThis.CrossFadeAlpha(0f, 1.5f, true);
        imgOfPaste.CrossFadeAlpha(0f, 1.5f, true);
        Invoke("EnableParticle", 1.5f);
    }
}
