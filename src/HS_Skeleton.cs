using UnityEngine;
using System.Collections;

/// <summary>
/// Rib piece: dragged to the hand tray to lift it out, and later to SkeletonCut to put it back.
/// </summary>
public class HS_Skeleton : MonoBehaviour
{
    HS_Handtray _tray; 
    HS_Tools _manager; 

    // plier colliders 
    public GameObject plier_colliders;

    SoundController _sc; // to store the sound controller reference 
    Vector3 returnPosition;
    float returnRotation; 
    /// <summary>
    /// Only BeginDrag sets this, so Drag does nothing until a drag has properly begun.
    /// </summary>
    bool canMove; 

    void Start()
    {
        // initializing manager and tray variable 
        _manager = FindObjectOfType<HS_Tools>(); 
        _tray = FindObjectOfType<HS_Handtray>(); 
        _sc = FindObjectOfType<SoundController>();

    }

    // collider for hand tray and skeleton collide 
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "Handtray")
        {
            print("Skeleton Hand Tray Collision"); 

            // disable skeleton collider and attach to tray 
            gameObject.tag = "Untagged";
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Parented first so the scale, move and rotate below run in the tray's local space.
            gameObject.transform.parent = collider.transform; 

            // transition from skeleton to tray 
            iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(0.75f,0.75f,0.75f),
            "time", 0.6f,
            "islocal", true));

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(-45f,164f,0f),
            "time", 0.6f,
            "islocal", true));

            iTween.RotateTo(gameObject, iTween.Hash(
            "z", 295, 
            "time", 0.6f,
            "islocal", true));

            // get the handtray reference 
            _tray = collider.GetComponent<HS_Handtray>(); 

            // start the hand tray to come back 
            _tray.StartCoroutine("TrayBack", 0.7f);

            // hide the skeleton on the tray after 5 seconds 
            Invoke("HideSkeletonOnTray",5);

            // disable plier colliders 
            plier_colliders.SetActive(false);


            // move to next tool - the scissor, 15th 
            _sc.PlayMetalSound(); 
            // NextTool waits 0.8 s so the unlock follows the move onto the tray.
            StartCoroutine(NextTool(15));

        }


        // skeleton back and plier collision 
        if(collider.name == "SkeletonCut")
        {
            print("Skeleton Back Collision"); 

            gameObject.tag = "Untagged";
            // Both colliders are turned off so the return can only fire once.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.transform.parent = collider.transform;

            // transtion from skeleton back to actual position 
            iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", new Vector3(1f,1f,1f),
            "time", 0.6f,
            "islocal", true));

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", new Vector3(-3f,-5f,0f),
            "time", 0.6f,
            "islocal", true));

            iTween.RotateTo(gameObject, iTween.Hash(
            "z", 0,
            "time", 0.6f,
            "islocal", true));

            // transition from tray back to its position 
            _tray.StartCoroutine("TrayBack", 0.5f);

            // move to next tool - 10th 
            StartCoroutine(NextTool(10));

            // enable plier colliders 
            plier_colliders.SetActive(true);



        }
    }


    // move to next tool 
    IEnumerator NextTool(int no)
    {
        yield return new WaitForSeconds(0.8f); 

        _manager.EnableTool(no); 
    }

    // hide skeleton while it is on tray 
    void HideSkeletonOnTray()
    {
        gameObject.SetActive(false); 
    }




    // functions for draging the skeleton 
    // Begin Drag - initialize the position 
    public void BeginDrag()
    {
        // store the preivous position so that after pliers, skeleton can get back to the plier 
        if(gameObject.tag != "Untagged")
        {
            returnPosition = gameObject.transform.localPosition;
            // Rotation is saved as well so EndDrag can restore the tilt after it is cleared for
            // dragging.
            returnRotation = gameObject.transform.localRotation.eulerAngles.z; 
            print("Rotation" + returnRotation);

            iTween.RotateTo(gameObject, iTween.Hash(
            "z", 0,
            "time", 0.25f,
            "islocal", true));

            canMove = true; 

        }

    }

    // Drag object 
    public void Drag()
    {
        if (gameObject.tag != "Untagged" && canMove == true)
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }

    }

    // End Drag - go back to that specific position 
    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            iTween.RotateTo(gameObject, iTween.Hash(
            "z", returnRotation, 
            "time", 0.25f,
            "islocal", true));

            iTween.MoveTo(gameObject, iTween.Hash(
            "position", returnPosition,
            "time", 0.25f,
            "islocal", true));
        }
    }
}
