using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Chest spreader: it snaps onto StrecherCollider, then five handle clicks open it and unlock tool
/// 5; five more close it, slide it off and unlock tool 11.
/// </summary>
public class HS_Strecher : MonoBehaviour
{
    GameObject bottom_tray;

    Image tray_img;

    public Vector3 returnPosition;
    GameObject moving_tool;

    // to store the game manager reference 
    HS_Tools _manager;

    // tool module to move it 
    GameObject body;
    GameObject side;

    // handle of the tool that is clicked to open it 
    public GameObject handle;


    // objects to increase their image width when tool is used to open them 
    public Image yellowheart_img;
    public Image openwound_img;

    // keep a track whether the tool is opening not not 
    int strecher_click;
    /// <summary>
    /// Selects open or close on the next handle click; set once after opening and never reset.
    /// </summary>
    bool isStrecherOpen;

    // strecher main hint 
    public GameObject strecher_hint; 
    // higlighter on the handle of the tool which is highlighted after strecher hits collider 
    public GameObject handle_hint; 

    void Start()
    {
        // initializing the gameobject 
        tray_img = gameObject.GetComponent<Image>();
        bottom_tray = gameObject.transform.parent.gameObject;

        moving_tool = gameObject.transform.GetChild(0).gameObject;

        body = moving_tool.transform.GetChild(0).gameObject;
        // Overwrites the Inspector value with the body's first child.
        handle = body.transform.GetChild(0).gameObject;

        side = moving_tool.transform.GetChild(1).gameObject;

        // initailize reference 
        _manager = FindObjectOfType<HS_Tools>();
    }

    // when the tool collides 
    void OnTriggerEnter2D(Collider2D collider)
    {

        if (collider.name == "StrecherCollider")
        {
            print("Strecher Collision");

            gameObject.tag = "Untagged";

            // place the game object to parent 
            gameObject.transform.parent = collider.transform; 

            // disable the box collider of the tool 
            gameObject.GetComponent<BoxCollider2D>().enabled = false; 

            // disable the box collider of the target 
            collider.GetComponent<BoxCollider2D>().enabled = false; 

            // move the strecher on to the pt lip 
            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(-120f,86f,0f), 
            "time", 0.2f,
            "islocal", true));

            // The handle becomes clickable only once the tool is in place.
            handle.tag = "ClickToolTag";
            strecher_hint.GetComponent<Image>().enabled = false; 
            handle_hint.SetActive(true); 


        }

    }

    // click to open 
    // on clicking handle of the tool, open it animation is played 
    public void OpenStrecher()
    {

        if (handle.tag != "Untagged")
        {
            // increse the strecher click counter on each click 
            strecher_click++;

            // Untagged during the 0.2 s step, so rapid clicks cannot overlap animations.
            handle.tag = "Untagged";

            // check if the strecher is once open 
            if (isStrecherOpen == false)
            {
                StartCoroutine(StrecherAnimation());
            }
            // else move the strecher below 
            else
            {
                StartCoroutine(StrecherCloseAnimation()); 
            }
        }
    }

    // open up strecher on clicking the handle 
    IEnumerator StrecherAnimation()
    {
        // Each click moves body and side 31 apart, so five clicks spread them by 5 × 62 = 310
        // units.
        iTween.MoveTo(body, iTween.Hash(
        "position", new Vector3(body.transform.localPosition.x + 31f, body.transform.localPosition.y, 0f),
        "time", 0.1f,
        "islocal", true));

        iTween.MoveTo(side, iTween.Hash(
        "position", new Vector3(side.transform.localPosition.x - 31f, side.transform.localPosition.y, 0f),
        "time", 0.1f,
        "islocal", true));

        // increase the width of the object with each click 
        openwound_img.GetComponent<RectTransform>().sizeDelta = new Vector2(openwound_img.GetComponent<RectTransform>().sizeDelta.x + 120.6f, openwound_img.GetComponent<RectTransform>().sizeDelta.y);
        // Five clicks widen the wound by 603 and the heart by 384; closing removes the same
        // amounts.
        yellowheart_img.GetComponent<RectTransform>().sizeDelta = new Vector2(yellowheart_img.GetComponent<RectTransform>().sizeDelta.x + 76.8f, yellowheart_img.GetComponent<RectTransform>().sizeDelta.y);

        // add a delay for animation to stop and untag it again 
        yield return new WaitForSeconds(0.2f);

        // check whether the tool is open or not after 5 clicks 
        if (strecher_click != 5)
        {
            handle.tag = "ClickToolTag";
        }
        else
        {
            // enable the heart tool 
            _manager.EnableTool(5);

            // Reset so the five closing clicks count from zero.
            strecher_click = 0;

            isStrecherOpen = true;

            // set handle hint inactive 
            handle_hint.SetActive(false); 
        }
    }

    // close down the tool and move it inside the tray 
    IEnumerator StrecherCloseAnimation()
    {
        iTween.MoveTo(body, iTween.Hash(
        "position", new Vector3(body.transform.localPosition.x - 31f, body.transform.localPosition.y, 0f),
        "time", 0.1f,
        "islocal", true));

        iTween.MoveTo(side, iTween.Hash(
        "position", new Vector3(side.transform.localPosition.x + 31f, side.transform.localPosition.y, 0f),
        "time", 0.1f,
        "islocal", true));

        // decrease the width of the object with each click 
        openwound_img.GetComponent<RectTransform>().sizeDelta = new Vector2(openwound_img.GetComponent<RectTransform>().sizeDelta.x - 120.6f, openwound_img.GetComponent<RectTransform>().sizeDelta.y);
        yellowheart_img.GetComponent<RectTransform>().sizeDelta = new Vector2(yellowheart_img.GetComponent<RectTransform>().sizeDelta.x - 76.8f, yellowheart_img.GetComponent<RectTransform>().sizeDelta.y);

        // add a delay for animation to stop and untag it again 
        yield return new WaitForSeconds(0.2f);

        // check whether the tool is closed or not after 5 clicks 
        if (strecher_click != 5)
        {
            handle.tag = "ClickToolTag";
        }
        else
        {
            handle_hint.SetActive(false); 

            // after closing it, move the object inside 
            iTween.MoveTo(gameObject, iTween.Hash(
            "y", gameObject.transform.localPosition.y - 50f,
            "time", 0.1f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

            // Waits out the 0.1 s drop before the slide, so the two moves do not fight.
            yield return new WaitForSeconds(0.11f);

            // move to the side 
            iTween.MoveTo(gameObject, iTween.Hash(
            "x", 800,
            "time", 0.3f,
            "islocal", true,
            "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.3f);

            // move to next tool 
            _manager.EnableTool(11);
        }

    }

    // during drag, tool will scale up 
    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            CancelInvoke("ChangeImages");
            gameObject.GetComponent<TweenScale>().enabled = false;
            // The hint marks where to drop the tool and is hidden again in EndDrag.
            strecher_hint.SetActive(true); 

            // reset the scale of the tool 
            gameObject.transform.localScale = Vector3.one;

            // disable the tool image and enable the moving image 
            tray_img.enabled = false;
            moving_tool.SetActive(true);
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

    // after finish dragging the tool, go back to its return position 
    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {

            gameObject.GetComponent<TweenScale>().enabled = true;   // begin tween fro original scaling 
            strecher_hint.SetActive(false); 

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", returnPosition,
            "time", 0.25,
            "islocal", true));

            // if back animation is over then change tool image 
            Invoke("ChangeImages", 0.21f);

        }
    }

    // enable the tray image and disable the tool image 
    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }

}
