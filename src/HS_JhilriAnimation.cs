/*
 * Handles a click on a placed tool. JhilriClick reads the name of the target collider the tray
 * tool is parented under, slides the tool and the matching body part to fixed local positions,
 * marks that side done and sends the tool home through HS_Jhilri.JhilriBack. Four stages each need
 * a left and a right click. When both flags of a stage are set, its Check method activates the
 * next stage's collider object, untags the tool, updates HS_Jhilri.turn and invokes MoveOut. Which
 * targets can be reached at any time depends on which collider objects are active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HS_JhilriAnimation : MonoBehaviour
{
    /// <summary>
    /// The dragged tool; its parent at click time tells which target it was dropped on.
    /// </summary>
    public GameObject tray_jhilri;
    public GameObject jhilri_left, jhilri_right, lung_left, lung_right;
    public GameObject jhilri_coll, lung_coll, lungback_coll, jhilriback_coll;
    /// <summary>
    /// One flag per side per stage. Flags are only ever set to true here, so each stage completes
    /// at most once.
    /// </summary>
    bool lung_r, lung_l, jhilri_r, jhilri_l;
    bool lungback_r, lungback_l, jhilriback_r, jhilriback_l;

    GameObject parent;
    HS_Jhilri _jhilriScript;
    HS_Handtray _tray;
    /// <summary>
    /// Found only when the last stage completes.
    /// </summary>
    HS_Strecher _strecher;

    HS_Tools _manager;
    SoundController _sc;

    HS_PopupManager _popupManager;

    // Start is called before the first frame update
    void Start()
    {
        _jhilriScript = FindObjectOfType<HS_Jhilri>();
        _tray = FindObjectOfType<HS_Handtray>();
        _manager = FindObjectOfType<HS_Tools>();
        _sc = FindObjectOfType<SoundController>();

        _popupManager = FindObjectOfType<HS_PopupManager>();
    }

    /// <summary>
    /// Ignored while this object is Untagged. The parent names are the ones
    /// HS_Jhilri.OnTriggerEnter2D snaps to, so a click does something only after a snap. Any other
    /// parent name, such as the tray, falls through every branch.
    /// </summary>
    public void JhilriClick()
    {
        if(gameObject.tag != "Untagged")
        {
            parent = tray_jhilri.transform.parent.gameObject;

            if (parent.name == "JhilriCollider_left")
            {
                print("Remove Left Jhilri");
                jhilri_l = true;
                
                // Example: the tool slides to local (-230, 140, 0) under the collider while
                // jhilri_left moves to (-320, 0, 0) in its own parent's space.
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(-230, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(jhilri_left, iTween.Hash("position", new Vector3(-320, 0, 0), "time", 0.5f, "islocal", true));
                // Re-tagging lets the tool be dragged again once it is back in the tray. The Check
                // call below clears the tag again if this click finished the pair, so the order
                // matters.
                tray_jhilri.tag = "MoveToolTag";

                // Started on HS_Jhilri by name, so the coroutine must keep the name JhilriBack.
                _jhilriScript.StartCoroutine("JhilriBack");
                CheckRemoveJhilri();

                _manager.PlayFinishParticles(jhilri_coll, new Vector3(-90, 0, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "JhilriCollider_right")
            {
                print("Remove Right Jhilri");
                jhilri_r = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(230, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(jhilri_right, iTween.Hash("position", new Vector3(320, 0, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckRemoveJhilri();

                _manager.PlayFinishParticles(jhilri_coll, new Vector3(180, 0, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "LungCollider_right")
            {
                print("Remove Right Lung");
                lung_r = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(167, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(lung_right, iTween.Hash("position", new Vector3(300, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckRemoveLungs();

                _manager.PlayFinishParticles(jhilri_coll, new Vector3(180, 0, -10));
                _sc.PlayJhilriSound();

            }
            else if (parent.name == "LungCollider_left")
            {
                print("Remove Left Lung");
                lung_l = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(-167, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(lung_left, iTween.Hash("position", new Vector3(-300, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckRemoveLungs();

                _manager.PlayFinishParticles(jhilri_coll, new Vector3(-100, 0, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "LungBack_left")
            {
                print("Bring Left Lung");
                lungback_l = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(210, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(lung_left, iTween.Hash("position", new Vector3(-180, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckLungsBack();

                _manager.PlayFinishParticles(lungback_coll, new Vector3(-65, -30, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "LungBack_right")
            {
                print("Bring right Lung");
                lungback_r = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(-205, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(lung_right, iTween.Hash("position", new Vector3(180, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckLungsBack();

                _manager.PlayFinishParticles(lungback_coll, new Vector3(65, -30, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "JhilriBack_left")
            {
                print("Bring Left Jhilri");
                jhilriback_l = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(278, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(jhilri_left, iTween.Hash("position", new Vector3(-120, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckJhilriBack();

                _manager.PlayFinishParticles(jhilriback_coll, new Vector3(-70, 0, -10));
                _sc.PlayJhilriSound();
            }
            else if (parent.name == "JhilriBack_right")
            {
                print("Bring right Jhilri");
                jhilriback_r = true;
                
                iTween.MoveTo(tray_jhilri, iTween.Hash("position", new Vector3(-278, 140, 0), "time", 0.5f, "islocal", true));
                iTween.MoveTo(jhilri_right, iTween.Hash("position", new Vector3(120, 50, 0), "time", 0.5f, "islocal", true));
                tray_jhilri.tag = "MoveToolTag";

                _jhilriScript.StartCoroutine("JhilriBack");
                CheckJhilriBack();

                _manager.PlayFinishParticles(jhilriback_coll, new Vector3(70, 0, -10));
                _sc.PlayJhilriSound();
            }
        }

    }

    /// <summary>
    /// When both sides are set, this activates lung_coll for the next stage, untags the tool, and
    /// sets turn to 1 so the next drag shows the lung hints. It then enables tool 6 after 1 s and
    /// moves the tool out at 1.4 s.
    /// </summary>
    private void CheckRemoveJhilri()
    {
        if(jhilri_l && jhilri_r)
        {
            lung_coll.SetActive(true);
            tray_jhilri.tag = "Untagged";

            _jhilriScript.turn = 1;
            StartCoroutine(NextTool(6));
            _jhilriScript.Invoke("MoveOut", 1.4f);
        }
    }

    private void CheckRemoveLungs()
    {
        if(lung_l && lung_r)
        {
            lungback_coll.SetActive(true);
            tray_jhilri.tag = "Untagged";

            _jhilriScript.turn = 2;
            _jhilriScript.Invoke("MoveOut", 1.4f);


            // When Constans.GP_NO is 2 or 3, a popup opens instead of tool 7 being enabled; any
            // other value continues the sequence.
            if(Constans.GP_NO !=2 && Constans.GP_NO !=3)
                StartCoroutine(NextTool(7));
            else
                _popupManager.OpenPopup();

            
        }
    }

    private void CheckLungsBack()
    {
        if(lungback_l && lungback_r)
        {
            // Invokes BringTrayWithSkeleton on HS_Handtray by name after 1 s.
            _tray.Invoke("BringTrayWithSkeleton", 1f);
            jhilriback_coll.SetActive(true);
            tray_jhilri.tag = "Untagged";

            _jhilriScript.turn = 3;
            _jhilriScript.Invoke("MoveOut", 1.4f);
        }
    }

    /// <summary>
    /// In the final stage turn is not advanced. Instead, the handle of the HS_Strecher found here
    /// is tagged ClickToolTag and its hint is shown, so an HS_Strecher must exist in the scene at
    /// that moment.
    /// </summary>
    private void CheckJhilriBack()
    {
        if(jhilriback_l && jhilriback_r)
        {
            _strecher = FindObjectOfType<HS_Strecher>();
            _strecher.handle.tag = "ClickToolTag";
            _strecher.handle_hint.SetActive(true);
            tray_jhilri.tag = "Untagged";

            _jhilriScript.Invoke("MoveOut", 1.4f);
        }
    }

    /// <summary>
    /// Waits 1 s and then asks HS_Tools to enable the numbered tool, for example 6 after the first
    /// pair is removed.
    /// </summary>
    IEnumerator NextTool(int no)
    {
        yield return new WaitForSeconds(1f);
        _manager.EnableTool(no);
        print("NEXT TOOL");
    }

}
