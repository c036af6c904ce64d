using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Sits on the moving needle; the object name picks the vein pass (moving_sew) or the wound pass
/// (moving_stitchsew).
/// </summary>
public class HS_SewCollision : MonoBehaviour
{

    /// <summary>
    /// Counts stitches; finishing needs exactly 4 on the vein pass or 7 on the wound pass.
    /// </summary>
    int sew; // to store scews in collider trigger 

    /// <summary>
    /// Captured at Start because a stitch reparents the needle onto the collider; SewBack restores
    /// it.
    /// </summary>
    GameObject tray_sew; // to store the tray objects 

    public GameObject heart; // public object to store the heart object 

    HS_Tools _manager;  // to store the manager reference 
    HS_Sew _sew; // to store the sew tool run time reference 
    SoundController _sc;  // to store the sound controller reference 

    void Start()
    {
        // initilizing objects and fetching references to other objects for the object 
        tray_sew = gameObject.transform.parent.gameObject;

        _manager = FindObjectOfType<HS_Tools>();
        _sew = FindObjectOfType<HS_Sew>();
        _sc = FindObjectOfType<SoundController>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // for positive 4 hints collisions 
        // collide the sew with collider 
        if (collider.tag == "SewVeinColliderTag" && gameObject.name == "moving_sew")
        {
            // Name check in the condition stops the wound needle from counting vein colliders, and
            // the reverse.
            sew++; 
            
            tray_sew.tag = "Untagged";
            gameObject.tag = "Untagged";

            // Each collider counts once.
            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(5f,-62f,0f),
            "time", 0.4f,
            "islocal", true));

            // Runs before the marker image is hidden; the coroutine later shows the stitched image
            // at child 0.
            StartCoroutine(SewAnimation(collider.gameObject)); 
            collider.transform.GetChild(1).GetComponent<Image>().enabled = false;


            // enable negative hints 
            _sew.turn = 1; 
  

        }

        // for negative 7 hints collisions 
        // make sews collide with the cuts 
        if (collider.tag == "SewCutColliderTag" && gameObject.name == "moving_stitchsew")
        {
            print("Stitch cut collision"); 

            // Shares the counter with the vein pass, so 7 only works if this object starts from
            // zero.
            sew++;

            // bring the collider in a line so that our sew doesnot hide behind any drawring 
            collider.transform.SetAsLastSibling(); 

            tray_sew.tag = "Untagged";
            gameObject.tag = "Untagged";

            collider.GetComponent<BoxCollider2D>().enabled = false;

            gameObject.transform.parent = collider.transform;

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(5f, -62f, 0f),
            "time", 0.4f,
            "islocal", true));

            StartCoroutine(SewAnimation(collider.gameObject));
            collider.transform.GetChild(1).GetComponent<Image>().enabled = false;

        }

    }

    // trigger the sewing animation 
    IEnumerator SewAnimation(GameObject coll)
    {
        // Lets the 0.4 s move onto the collider get under way before the rocking starts.
        yield return new WaitForSeconds(0.2f); 

        // slide the sew left and right twice for animation 
        iTween.RotateTo(gameObject, iTween.Hash(
        "z", 12,
        "time", 0.1f,
        "islocal", true,
        "easetype", iTween.EaseType.easeInOutSine));

        // play sfx while sewing ends 
        _sc.PlayStitchesSound();

        yield return new WaitForSeconds(0.11f);

        iTween.RotateTo(gameObject, iTween.Hash(
        "z", 0,
        "time", 0.1f,
        "islocal", true,
        "easetype", iTween.EaseType.easeInOutSine));

        // Child 0 of the collider is the stitched image.
        coll.transform.GetChild(0).gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f); 

        // tag the moving tool again so it can be dragged 
        gameObject.tag = "MovingToolsTag";

        // see if tool is a vein tool 
        if (gameObject.name == "moving_sew" && sew == 4)
        {
            // Last stitch: the tag set just above is cleared again so the needle cannot be dragged
            // while it returns.
            gameObject.tag = "Untagged"; 
            tray_sew.tag = "Untagged"; 
            StartCoroutine(SewBack()); 

            // parent the object to heart 
            coll.transform.parent.parent = heart.transform; 

            _manager.PlayFinishParticles(coll.transform.parent.gameObject, new Vector3(0f, -50f, -10f)); 
        }

        // see if tool is a cut tool 
        if (gameObject.name == "moving_stitchsew" && sew == 7)
        {
            gameObject.tag = "Untagged";
            tray_sew.tag = "Untagged";
            StartCoroutine(SewBack()); 
            
            _manager.PlayFinishParticles(coll.transform.parent.gameObject, new Vector3(0f, -200f, -10f)); 

        }

    }

    // move sew tool back to initial position 
    IEnumerator SewBack()
    {
        // Short pause so the last stitch and the particles show before the tool leaves.
        yield return new WaitForSeconds(0.5f); 

        gameObject.transform.parent = tray_sew.transform; 

        iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(0f,0f,0f),
        "time", 0.25f,
        "islocal", true));

        yield return new WaitForSeconds(0.26f); 

        // The needle is hidden before the tray slides out to x 500.
        gameObject.SetActive(false);

        iTween.MoveTo(tray_sew, iTween.Hash(
        "position", new Vector3(500f,0f,0f),
        "time", 0.3f,
        "islocal", true,
        "easetype", iTween.EaseType.easeInBack));

        iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(500f, 0f, 0f),
        "time", 0.25f,
        "islocal", true,
        "easetype", iTween.EaseType.easeInBack,
        "delay", 0.26f));

        // The vein pass unlocks tool 8 and the wound pass tool 12.
        if(gameObject.name == "moving_sew")
        {
            _manager.EnableTool(8);

        } else
        {
            _manager.EnableTool(12); 
        }

    }

    // drag the tool 
    public void Drag()
    {
        if (gameObject.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));  
        }
    }
}
