using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fat spot burnt by the laser: it fades while the laser stays on it, and once gone it tells the
/// laser FatRemoved. Leaving the spot before that brings the fat back.
/// </summary>
public class HER_HeartFat : MonoBehaviour {

    public GameObject hint;
    public GameObject particle;
    public BoxCollider2D _boxCollider2D;
    public Image imgOfThis;
    private SoundController _sc;

    // Use this for initialization
    void Start () {
        _sc = FindObjectOfType<SoundController>();
    }

    void OnTriggerStay2D(Collider2D other){
        if(other.GetComponent<HER_Laser>() == null){
            return;
        }
        // About one second on the spot burns the fat away.
        imgOfThis.color = new Color(1f, 1f, 1f, imgOfThis.color.a - Time.deltaTime);
        if(imgOfThis.color.a <= 0f){
            hint.SetActive(false);
            _boxCollider2D.enabled = false;
            EnableParticle();
            other.SendMessage("FatRemoved");
        }
    }

    void OnTriggerExit2D(Collider2D other){
        // The exit that follows the removal finds the collider off and leaves the spot burnt.
        if(other.GetComponent<HER_Laser>() != null && _boxCollider2D.enabled){
            imgOfThis.color = Color.white;
        }
    }

    public void EnableParticle(){
        particle.SetActive(true);
        _sc.particlesEffect();
    }
}
