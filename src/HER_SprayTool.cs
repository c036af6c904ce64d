/*
 * Drives a draggable spray tool: a press swaps in the moving look, dragging follows the mouse, and
 * releasing slides it back to stationartyPos. Touching a "_SprayDirt" trigger locks the tool,
 * parks it beside that spot, and PopE sprays three times before telling the dirt to fade and
 * returning the tool. count tracks cleaned spots, and MoveBackE re-arms the tool after the first
 * spot and reports SprayDirtRemoved to manager after the second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HER_SprayTool : MonoBehaviour {

    private SoundController _soundController;
    private Image imgOfThis;

    public GameObject stationaryParent;

    /// <summary>
    /// Gates all pointer input; it is cleared while spraying or returning and set again by NextPipe
    /// or MoveBackE.
    /// </summary>
    public bool canMove;
    public Vector3 stationartyPos;

    public GameObject stationaryGO;
    public GameObject moveableGO;

    private BoxCollider2D _boxCollider2D;
    public GameObject hintParent;
    private TweenScale _tweenScale;
    public GameObject manager;
    /// <summary>
    /// Set only on pointer down, so ObjectDrag does nothing until a press has started on this tool.
    /// </summary>
    private bool isBegin;
    public GameObject simpleMoveable, pressedMoveable;

    private GameObject otherGO;
    private int count = 0;
    public GameObject particle;

    // Use this for initialization
    void Start () {
        _soundController = FindObjectOfType<SoundController>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        imgOfThis = GetComponent<Image>();
        _tweenScale = GetComponent<TweenScale>();
    }

    /// <summary>
    /// Private, so it runs only from this class or through SendMessage("NextPipe").
    /// </summary>
    private void NextPipe(){
        _tweenScale.enabled = true;
        canMove = true;
    }
	// Update is called once per frame
	void Update () {
		
	}

    public void ObjectPointerDown()
    {
        if (canMove)
        {
            isBegin = true;
            _tweenScale.enabled = false;
            hintParent.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            stationaryGO.SetActive(false);
            moveableGO.SetActive(true);
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            hintParent.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            // The position is local, so stationartyPos is taken relative to the current parent.
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            stationaryGO.SetActive(true);
            moveableGO.SetActive(false);
        }
    }

    public void ObjectDrag()
    {
        if (canMove && isBegin)
        {
            // A z of 10 puts the converted point 10 world units in front of the main camera.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "_SprayDirt")
        {
            // Turning off both colliders stops the same contact from firing again while the tool
            // sprays.
            _boxCollider2D.enabled = false;
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            otherGO = other.gameObject;
            canMove = false;
            // Counts cleaned spots; MoveBackE compares it with 2.
            count++;

            // spray1 parks the tool at local (220, 340) unrotated; spray2 parks it at (-220, 340)
            // turned 180 degrees about Y to face the other way; any other name leaves it where it
            // is but still sprays.
            if(other.gameObject.name == "spray1"){
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(220f, 340f, 0f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);

            }else if(other.gameObject.name == "spray2"){
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-220f, 340f, 0f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
            StartCoroutine(PopE());
        }
    }

    IEnumerator PopE()
    {
        otherGO.SendMessage("HintRemoved");
        // Waits out the 0.3 s move before the pop.
        yield return new WaitForSeconds(0.3f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);

        // Three press cycles of 0.3 s plus 0.2 s give 1.5 s of spraying.
        for (int i = 0; i < 3; i++)
        {
            simpleMoveable.SetActive(false);
            pressedMoveable.SetActive(true);
            particle.SetActive(true);
            _soundController.PlaySpray();
            yield return new WaitForSeconds(0.3f);
            particle.SetActive(false);
            simpleMoveable.SetActive(true);
            pressedMoveable.SetActive(false);
            yield return new WaitForSeconds(0.2f);
        }
        otherGO.SendMessage("ImageFadeOut");
        MoveBack();

    }

    public void MoveBack()
    {
        canMove = false;
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        // Reparenting first makes the local move target stationartyPos under stationaryParent.
        transform.parent = stationaryParent.transform;
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        stationaryGO.SetActive(true);
        moveableGO.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // Example: after the first spot count is 1, so after another 0.5 s the tool is re-armed;
        // after the second spot it is 2 and the manager is told to move on.
        if (count < 2) {
            yield return new WaitForSeconds(0.5f);
            canMove = true;
            isBegin = false;
            _boxCollider2D.enabled = true;
        }else{
            manager.SendMessage("SprayDirtRemoved");
        }
    }

}
