/*
 * Lets the player drag a sew tool out of a tray. BeginDrag shows the child tool and one set of
 * hints, Drag makes that child follow the pointer, and EndDrag slides it back to returnPosition
 * and hides the same hints. Each handler acts only while this object's tag is not "Untagged", so
 * clearing the tag locks the tool. The turn value picks the hint set.
 */
using UnityEngine;
using UnityEngine.UI;

public class HS_Sew : MonoBehaviour
{
    GameObject bottom_tray;

    Image tray_img;

    GameObject moving_tool;
    public Vector3 returnPosition;
    public GameObject[] vein_hints;
    public GameObject[] cut_hints;
    /// <summary>
    /// A turn of 0 uses the first four vein_hints and 1 uses the first seven cut_hints; any other
    /// value shows none. Those arrays need at least that many entries.
    /// </summary>
    public int turn; 

    void Start()
    {
        tray_img = gameObject.GetComponent<Image>();   
        moving_tool = gameObject.transform.GetChild(0).gameObject;
        bottom_tray = gameObject.transform.parent.gameObject;
    }

    public void BeginDrag()
    {
        if (gameObject.tag != "Untagged") 
        {
            gameObject.GetComponent<TweenScale>().enabled = false;

            moving_tool.SetActive(true); 

            // enable positive 4 hints on the vein first 
            if(turn == 0)
            {
                for (int a = 0; a < 4; a++)
                {
                    vein_hints[a].SetActive(true);
                }
            }

            // enable negative 7 hints on the pictures 
            if(turn == 1)
            {
                for (int a = 0; a < 7; a++)
                {
                    cut_hints[a].SetActive(true); 
                }
            }
        }
    }

    public void Drag()
    {

        if (gameObject.tag != "Untagged")
        {
            // Only the child moves, to a world point 10 units in front of the main camera.
            moving_tool.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    public void EndDrag()
    {
        if (gameObject.tag != "Untagged")
        {
            gameObject.GetComponent<TweenScale>().enabled = true;

            iTween.MoveTo(moving_tool, iTween.Hash(
            "position", returnPosition,
            "time", 0.25,
            "islocal", true));

            // ChangeImages() function will give another delay for animation which starts after end drag 
            Invoke("ChangeImages", 0.21f); 

            // disable the hints after dragging is complete 
            if(turn == 0)
            {
                for (int a = 0; a < 4; a++)
                {
                    vein_hints[a].SetActive(false);
                }
            }

            // disable hints 
            if(turn == 1)
            {
                for(int a = 0; a < 7; a++)
                {
                    cut_hints[a].SetActive(false); 
                }
            }
        }
    }

    void ChangeImages()
    {
        tray_img.enabled = true;
        moving_tool.SetActive(false);
    }
}
