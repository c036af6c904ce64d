/*
 * Drives a tray tool through drag and drop. BeginDrag, Drag and EndDrag follow the pointer and
 * show the pair of hint objects chosen by turn, while OnTriggerEnter2D snaps the tool onto
 * whichever named target collider it touches. On a snap the tool is reparented under the target,
 * both colliders are disabled, the tool is tweened to a fixed local offset and its x scale is set,
 * and its tag is cleared so later drag calls do nothing. HS_JhilriAnimation advances turn, starts
 * JhilriBack and invokes MoveOut by name, so those members must keep their names. ChangeImages
 * restores the tray look and re-enables the collider once the tool is back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HS_Jhilri : MonoBehaviour
{
    /// <summary>
    /// Parent of this object at Start; JhilriBack reparents the tool back under it after the tool
    /// has sat on a target.
    /// </summary>
    GameObject bottom_tray;
    /// <summary>
    /// This object's own Image, shown while the tool rests in the tray and hidden while it is
    /// dragged or placed.
    /// </summary>
    Image tray_img;
    /// <summary>
    /// First child; its Image is the look shown while dragging, and its own first child becomes
    /// jhilri_inpos.
    /// </summary>
    GameObject moving_tool;
    /// <summary>
    /// Local position the tool tweens back to after a missed drop or after JhilriBack, measured in
    /// bottom_tray's space because both paths run while the tool is parented there.
    /// </summary>
    public Vector3 returnPosition;

    /// <summary>
    /// Selects which hint pair the drag shows. Values 0 to 3 each pick one pair, and any other
    /// value shows none. HS_JhilriAnimation sets it to 1, 2 and 3 as each pair of targets is
    /// completed.
    /// </summary>
    public int turn;
    public GameObject jhilriremove_hint_l, jhilriremove_hint_r, lungsremove_hint_l, lungsremove_hint_r, jhilriback_hint_l, jhilriback_hint_r, lungback_hint_l, lungback_hint_r;

    /// <summary>
    /// Image shown while the tool sits on a target; its tag is set to MoveToolTag on every snap.
    /// </summary>
    GameObject jhilri_inpos;

    /// <summary>
    /// Looked up once in Start, which uses the first HS_Tools and SoundController found in the
    /// scene.
    /// </summary>
    HS_Tools _manager;
    SoundController _sc;

    // Start is called before the first frame update
    void Start()
    {
        // Start needs this hierarchy: an Image on this object, a parent, at least one child, and a
        // child under that first child.
        tray_img = gameObject.GetComponent<Image>();
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;

        _manager = FindObjectOfType<HS_Tools>();
        _sc = FindObjectOfType<SoundController>();

        jhilri_inpos = moving_tool.transform.GetChild(0).gameObject;

    }

    /// <summary>
    /// Each branch matches one target collider by its exact name and performs the same snap,
    /// differing only in local offset and x scale. Example: JhilriCollider_right moves the tool to
    /// local (40, 140, 0) under that collider with scale x -1, while JhilriCollider_left uses (-40,
    /// 140, 0) with scale 1. A name matching no branch does nothing, and the drag continues.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "JhilriCollider_left")
        {
            print("Jhilri Left Collision");
            // Clearing the tag makes BeginDrag, Drag and EndDrag ignore this object, so the
            // release after a snap does not send it back to the tray.
            gameObject.tag = "Untagged";

            // Reparenting before the tween makes the local position below relative to the target
            // collider.
            gameObject.transform.parent = collider.transform;
            // Disabling both colliders stops this target and any other target from triggering
            // again while the tool sits here. ChangeImages re-enables only the tool's own
            // collider.
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-40, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            jhilri_inpos.GetComponent<Image>().enabled = true;
            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            // Hides the target's first child Image, so every target collider needs a child that
            // has an Image.
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(1, 1, 1);

            // Pop is started by name on HS_Tools with this object as its argument, so the
            // coroutine runs on the manager rather than on this component.
            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
        }
        else if (collider.name == "JhilriCollider_right")
        {
            print("Jhilri Right Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(40, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            // For this target the x scale of -1 mirrors the tool.
            gameObject.transform.localScale = new Vector3(-1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            jhilri_inpos.GetComponent<Image>().enabled = true;
            _sc.PlayCollisionSound();
        }
        else if(collider.name == "LungCollider_right")
        {
            print("Lung Right Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(55, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(-1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
            jhilri_inpos.GetComponent<Image>().enabled = true;
        }
        else if(collider.name == "LungCollider_left")
        {
            print("Lung Left Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-48, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            jhilri_inpos.GetComponent<Image>().enabled = true;
            _sc.PlayCollisionSound();
        }
        else if(collider.name == "LungBack_left")
        {
            print("Lung Back Left Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            // LungBack_left places the tool at positive x 85 and mirrors it, unlike
            // LungCollider_left at -48 with scale 1.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(85, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(-1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
            jhilri_inpos.GetComponent<Image>().enabled = true;
        }
        else if (collider.name == "LungBack_right")
        {
            print("Lung Back Right Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-85, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
            jhilri_inpos.GetComponent<Image>().enabled = true;
        }
        else if(collider.name == "JhilriBack_left")
        {
            print("Jhilri Back Left Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(100, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(-1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
            jhilri_inpos.GetComponent<Image>().enabled = true;
        }
        else if(collider.name == "JhilriBack_right")
        {
            print("Jhilri Back Right Collision");
            gameObject.tag = "Untagged";

            gameObject.transform.parent = collider.transform;
            collider.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;

            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-100, 140, 0), "time", 0.1f, "islocal", true));

            moving_tool.GetComponent<Image>().enabled = false;

            moving_tool.transform.GetChild(0).tag = "MoveToolTag";
            collider.transform.GetChild(0).GetComponent<Image>().enabled = false;

            gameObject.transform.localScale = new Vector3(1, 1, 1);

            _manager.StartCoroutine("Pop", gameObject);
            _sc.PlayCollisionSound();
            jhilri_inpos.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Started by name from HS_JhilriAnimation after a click. The 0.7 s wait lets the 0.5 s slide
    /// it started finish before the tool returns to the tray.
    /// </summary>
    IEnumerator JhilriBack()
    {
        yield return new WaitForSeconds(0.7f);

        // Moving back under bottom_tray before the tween makes returnPosition a tray-relative
        // position again.
        gameObject.transform.parent = bottom_tray.transform;
        iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25f, "islocal", true));
        // Runs as the 0.25 s return tween ends, restoring the tray image and the collider that was
        // disabled at the snap.
        Invoke("ChangeImages", 0.25f);
    }

    /// <summary>
    /// Slides the tool to 500 units right of its parent's origin in 0.25 s with an ease-in-back.
    /// HS_JhilriAnimation invokes it 1.4 s after a pair of targets is completed.
    /// </summary>
    public void MoveOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(500, 0, 0), "time", 0.25f, "islocal", true, "easetype",iTween.EaseType.easeInBack));
    }

    public void BeginDrag()
    {
        // The tag is cleared both on a snap and when HS_JhilriAnimation completes a pair, and
        // either state blocks dragging.
        if (gameObject.tag != "Untagged")
        {
            // TweenScale is paused and the scale reset so the drag starts at unit size; EndDrag
            // turns TweenScale back on.
            GetComponent<TweenScale>().enabled = false;
            gameObject.transform.localScale = Vector3.one;
            tray_img.enabled = false;
            moving_tool.GetComponent<Image>().enabled = true;

            // These are separate checks on turn, so exactly one pair is shown for 0 to 3 and none
            // for other values.
            if (turn == 0)
            {
                jhilriremove_hint_l.SetActive(true);
                jhilriremove_hint_r.SetActive(true);
            }

            if (turn == 1)
            {
                lungsremove_hint_l.SetActive(true);
                lungsremove_hint_r.SetActive(true);
            }

            if (turn == 2)
            {
                lungback_hint_l.SetActive(true);
                lungback_hint_r.SetActive(true);
            }

            if (turn == 3)
            {
                jhilriback_hint_l.SetActive(true);
                jhilriback_hint_r.SetActive(true);
            }
        }
    }

    public void Drag()
    {
        if (gameObject.tag != "Untagged")
        {
            // Converts the pointer at depth 10 from the main camera into a world position, so a
            // main camera must exist.
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            GetComponent<TweenScale>().enabled = true;

            // Runs only when the drop missed every target, because a snap has already untagged the
            // object. The tween takes 0.25 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", returnPosition, "time", 0.25, "islocal", true));
            // Invoked at 0.21 s, a little before the 0.25 s tween ends.
            Invoke("ChangeImages", 0.21f);

            // Hides the pair BeginDrag showed, which matches only if turn did not change during
            // the drag.
            if (turn == 0)
            {
                jhilriremove_hint_l.SetActive(false);
                jhilriremove_hint_r.SetActive(false);
            }

            if (turn == 1)
            {
                lungsremove_hint_l.SetActive(false);
                lungsremove_hint_r.SetActive(false);
            }

            if (turn == 2)
            {
                lungback_hint_l.SetActive(false);
                lungback_hint_r.SetActive(false);
            }

            if (turn == 3)
            {
                jhilriback_hint_l.SetActive(false);
                jhilriback_hint_r.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the tool to its resting look: tray image on, drag and placed images off, unit scale.
    /// It also turns the collider back on so the tool can trigger the next target.
    /// </summary>
    private void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.GetComponent<Image>().enabled = false;
        jhilri_inpos.GetComponent<Image>().enabled = false;

        gameObject.transform.localScale = Vector3.one;
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

}
