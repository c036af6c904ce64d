using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Scissor tool on the bottom tray: dragging it over the four vein colliders cuts each one, and the
/// fourth cut returns it home and unlocks tool 8.
/// </summary>
public class HS_Scissor : MonoBehaviour
{
    // to store out front end object 
    GameObject bottom_tray;

    Image tray_img;

    GameObject moving_tool;

    // to store the return position of object 
    public Vector3 returnPosition;

    // to store the scissors game objects 
    public GameObject scissor1;
    public GameObject scissor2;

    // GameObject to store the heart's parent transform 
    public GameObject heartParent;

    TweenRotation tween1;
    TweenRotation tween2;

    /// <summary>
    /// Counts cut vein parts; only the exact value 4 ends the step, so each vein collider must be
    /// able to fire once.
    /// </summary>
    int cut; // to store a score to see how many vein part are cut by scissor
    Heart_Animation _heart;
    HS_Tools _manager; // to store the tools manager reference 
    SoundController _sc; // to store the sound controller reference 
    GameObject sCollider_parent;
    public GameObject[] scissor_hints; // hint for the users 

    void Start()
    {
        // initializing objects in start function 
        tray_img = gameObject.GetComponent<Image>();

        // Child 0 is the drag image shown in place of the tray image while the tool is held.
        moving_tool = gameObject.transform.GetChild(0).gameObject; 

        // Captured at Start because a cut reparents the tool to the vein collider; ScissorBack
        // restores this parent.
        bottom_tray = gameObject.transform.parent.gameObject; 

        // find the components in scene 
        _heart = FindObjectOfType<Heart_Animation>(); 
        _manager = FindObjectOfType<HS_Tools>(); 
        _sc = FindObjectOfType<SoundController>(); 
    }

    /// <summary>
    /// Untagging here makes BeginDrag, Drag and EndDrag ignore input until the cut animation ends.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        // collision logic for scissor and vein part 

        // if collider tag matches with this our scissor enters 
        if(collider.tag == "ScissorColliderTag")
        {
            cut++; // increase the cut score 

            // Both tags are cleared so neither drag branch in Drag can move the scissor while it
            // is attached to the vein.
            gameObject.tag = "Untagged";
            moving_tool.tag = "Untagged"; 

            // make sure that our collider is visible 
            collider.transform.SetAsLastSibling(); 

            // disable the collider after it enters the scissor, to avoid multiple collision 
            collider.GetComponent<BoxCollider2D>().enabled = false; 
            // Our own collider stays off until ScissorAnimation finishes, so no second vein can
            // register during the cut.
            gameObject.GetComponent<BoxCollider2D>().enabled = false; 

            // make scissor child of the collider, so that our scissor would not leave the vein 
            gameObject.transform.parent = collider.transform; 

            // scissor move to vein 
            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(30f, -100f, 0f),
            "time", 0.1f,
            "islocal", true));

            // The collider is passed so its images can be swapped; the coroutine also decides
            // whether this was the last cut.
            StartCoroutine(ScissorAnimation(collider.gameObject)); 

            // turn off the middle image on the collider and show the horizontal image of the vein 
            collider.transform.GetChild(1).GetComponent<Image>().enabled = false; 
        }


    }
    // sciccor animation 
    IEnumerator ScissorAnimation(GameObject coll)
    {
        // Waits for the 0.1 s move onto the vein before cutting starts.
        yield return new WaitForSeconds(0.5f);

        // play the scissor cutting sfx 
        _sc.PlayScissorCuttingSound(); 

        // add tween rotation animation for scissors since it is easy to apply in ngui rather than itweens rotation 

        // first scissor 
        tween1 = scissor1.AddComponent<TweenRotation>(); 
        // The two blades rotate in opposite directions, 0 to -15 and 0 to 15 degrees, to look like
        // a snip.
        tween1.from = new Vector3(0, 0, 0);
        tween1.to = new Vector3(0, 0, -15);
        tween1.enabled = true;
        tween1.duration = 0.2f;
        tween1.style = UITweener.Style.PingPong;    
        
        // second scissor 
        // same settings as scissor one 
        tween2 = scissor2.AddComponent<TweenRotation>();
        tween2.from = new Vector3(0, 0, 0);
        tween2.to = new Vector3(0, 0, 15);
        tween2.enabled = true;
        tween2.duration = 0.2f;
        tween2.style = UITweener.Style.PingPong; 

        // turn on the other image after scissor cuts the vein part which is middle 
        coll.transform.GetChild(0).GetComponent<Image>().enabled = true;  

        // Total cut time is 0.5 + 0.4 + 0.4 = 1.3 s before the tweens are removed.
        yield return new WaitForSeconds(0.4f);

        // play the sfx again for extra cutting 
        _sc.PlayScissorCuttingSound(); 

        yield return new WaitForSeconds(0.4f); 

        // destroy the tween rotation components which were added for forward and backward motion of scissor 
        Destroy(tween1);
        // The tweens are added fresh on every cut, so they must be destroyed here or each blade
        // would collect extra TweenRotation components.
        Destroy(tween2);

        // code block for when all the four parts of the vein are cut 
        if (cut == 4)
        {
            // store the collider parent to be used in below statement 
            sCollider_parent = coll.transform.parent.gameObject; 

            // play particles for finishing 
            _manager.PlayFinishParticles(sCollider_parent, new Vector3(0f, -50f, -10f)); 

            // start the coroutine to move the scissor back to its initial position 
            StartCoroutine(ScissorBack()); 

            // stop heart beat when vein is attached after scissor cut animation ends 
            _heart.StopHeartBeat();

            // assigning a parent so that the collider and sample part will be child of the heart 
            coll.transform.parent.parent = heartParent.transform; 

            // pop will pop the heart animation 
            _manager.StartCoroutine("Pop", gameObject);  
        }
        else
        {
            // Not the last cut: the collider and moving_tool tag are restored so Drag can move the
            // scissor to the next vein. The root tag stays Untagged, so BeginDrag and EndDrag
            // remain inert.
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            moving_tool.tag = "MoveToolTag"; 
        }

    }

    // move scissor back to its position after it finishes its work 
    IEnumerator ScissorBack()
    {
        // Gives the finish particles and Pop a moment before the tool leaves the vein.
        yield return new WaitForSeconds(0.5f);

        // return scissor to its initial parent
        gameObject.transform.parent = bottom_tray.transform;

        // move return the tool to its return position 
        iTween.MoveTo(gameObject, iTween.Hash(
        "position", returnPosition,
        "time", 0.25f,
        "islocal", true));

        // include a delay before changing the image of the tool 
        Invoke("ChangeImages", 0.25f);

        // Waits for the return move; the slide to x 500 then adds its own 0.26 s delay.
        yield return new WaitForSeconds(0.25f);

        // move the tool tray to the home 
        iTween.MoveTo(gameObject, iTween.Hash(
        "position", new Vector3(500f, 0f, 0f),
        "time", 0.25f,
        "islocal", true,
        "easetype", iTween.EaseType.easeInBack,
        "delay", 0.26f));

        // enable the next tool 
        _manager.EnableTool(8);
    }

    // during drag, tool will scale up 
    public void BeginDrag()
    {
        // Untagged means the tool is busy or finished, so drag input is ignored.
        if (gameObject.tag != "Untagged")
        {
            gameObject.GetComponent<TweenScale>().enabled = false;
            gameObject.transform.localScale = Vector3.one;

            tray_img.enabled = false;
            moving_tool.SetActive(true); 

            // enable hints on the first vein 
            for (int a = 0; a < 4; a++)
            {
                // Assumes scissor_hints holds at least four entries, one per vein part.
                scissor_hints[a].SetActive(true); 
            }
        }
    }

    // drag the tool
    public void Drag()
    {
        if (gameObject.tag != "Untagged")
        {
            // z of 10 sets the distance from the camera at which the touch point is mapped into
            // the world.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }

        // Second check lets dragging continue between cuts, when only moving_tool is retagged.
        if(moving_tool.tag != "Untagged")
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    // after finish dragging the tool, go back to its return position 
    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {

            // Restarts the idle scale tween that BeginDrag switched off.
            gameObject.GetComponent<TweenScale>().enabled = true;   // begin tween fro original scaling 

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", returnPosition,
            "time", 0.25,
            "islocal", true));

            // if back animation is over then change tool image 
            Invoke("ChangeImages", 0.21f);

            // disable vein hints after dragging ends 
            for(int a = 0; a < 4; a++)
            {
                scissor_hints[a].SetActive(false);
            }

        }
    }

    // enable the tray image and disable the tool image 
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
