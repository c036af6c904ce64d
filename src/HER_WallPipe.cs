/*
 * Drives one draggable pipe: pressing picks it up, dragging follows the mouse, and releasing
 * slides it back to stationartyPos. Touching a "_HeartWall" trigger snaps it onto that wall and
 * pops it, and after 0.5 s it sends NextPipe to nextTool. Once the manager's isGameplayDone is
 * set, a press lifts the pipe off-screen and reports GamePlayEnd once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HER_WallPipe : MonoBehaviour {

    private SoundController _soundController;
    private Image imgOfThis;

    public GameObject stationaryParent;

    public bool canMove;
    public Vector3 stationartyPos;
    private BoxCollider2D _boxCollider2D;
    public GameObject hintParent;
    public TweenPosition _tweenPos;
    private TweenScale _tweenScale;
    public GameObject nextTool;
    private bool isBegin;

    public GameObject finishParticle;

    public HER_SubManager _manager;

    /// <summary>
    /// Keeps each pipe from reporting GamePlayEnd more than once.
    /// </summary>
    private bool isDone = false;

    public GameObject hintForRemovePipe;

    // Use this for initialization
    void Start () {
        _soundController = FindObjectOfType<SoundController>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        imgOfThis = GetComponent<Image>();
        _tweenScale = GetComponent<TweenScale>();
    }

    /// <summary>
    /// Private, so it is reached only from this class or through SendMessage, as MoveBackE does on
    /// nextTool.
    /// </summary>
    private void NextPipe(){
        _tweenScale.enabled = true;
        _tweenPos.enabled = true;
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
        }

        // Runs independently of the canMove block above.
        if(_manager.isGameplayDone && !isDone){
            hintForRemovePipe.SetActive(false);
            isDone = true;
            // Keeps x and sends the pipe to local y 1400 over 0.7 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x,1400, 0f), "time", 0.7f, "islocal", true, "easetype", iTween.EaseType.linear));
            _manager.GamePlayEnd();
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            hintParent.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove)
        {

        }
    }

    public void ObjectDrag()
    {
        if (canMove && isBegin)
        {
            // A z of 10 places the point 10 units in front of the main camera.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    public void ObjectEndDrag()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "_HeartWall")
        {
            // Turning the particle off before on restarts it if it was already showing.
            finishParticle.SetActive(false);
            finishParticle.SetActive(true);
            // With canMove false, pointer up no longer returns the pipe, so it stays attached.
            canMove = false;
            other.SendMessage("DisableHint");
            other.GetComponent<BoxCollider2D>().enabled = false;
            // Parented to the wall, the pipe sits at local (-17, 100) on it and moves with it.
            transform.parent = other.transform;
            transform.localPosition = new Vector3(-17f,100f,0f);
            hintParent.SetActive(false);
            // Both colliders go off so the same contact cannot fire twice.
            _boxCollider2D.enabled = false;
            StartCoroutine(PopE());
            _soundController.PlayCollisionSound();
        }
    }

    IEnumerator PopE()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        // The waits are 0.13 s against 0.15 s tweens, so each next scale call comes just before
        // the previous tween's time is up.
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        MoveBack();
    }

    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        yield return new WaitForSeconds(0.5f);
        nextTool.SendMessage("NextPipe");
    }

}
