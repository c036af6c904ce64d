/*
 * Sequences the heart-repair steps as a chain of SendMessage callbacks. Start begins the
 * pipe-machine animation, and NextPipe starts the weight machine and shows the laser. FatRemoved,
 * InjectionDone, GelDirtRemoved and SprayDirtRemoved each slide the finished tool to local x 869
 * and show the next one, ending with the electric shock. The second ElectricShockDone plays the
 * shock, starts the heartbeat and sets isGameplayDone, after which GamePlayEnd counts removed
 * pipes and closes the popup on the fourth call.
 */
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HER_SubManager : MonoBehaviour {
    
    /// <summary>
    /// Read by HER_WallPipe: once true, pressing a pipe lifts it away.
    /// </summary>
    public bool isGameplayDone;
    public Image imgOfPipeMachine;
    public Sprite spritePipeMachine1, spritePipeMachine2;
    public GameObject pipe1;
    public Image imgOfWeightMachine;
    public Sprite spriteWeightMachine1, spriteWeightMachine2;

    public Image imgHeart;

    public Sprite[] hearts;

    public GameObject laserTool, injectionTool, gelTubeTool, sprayTool,electricShock;

    public Image imgOfElectricShock;

    public Sprite[] shockSprites;

    public GameObject[] electricTool;

    public GameObject pipeRemoveHintParent;

    private HS_PopupManager _popupManager;

    private int electricShockCount = 0;

    private int pipeRemoveCount = 0;

    /// <summary>
    /// Frame time shared by the heartbeat and the shock animation.
    /// </summary>
    float pumpDelay = 0.2f;

    // Use this for initialization
    void Start () {
        StartCoroutine(PipeMachineE());
        _popupManager = FindObjectOfType<HS_PopupManager>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void NextPipe(){
        Debug.Log("PipeDone");
        StartCoroutine(WeightMachineE());
    }

    IEnumerator PipeMachineE()
    {
        // pipe1 appears 1.5 s after start.
        yield return new WaitForSeconds(1.5f);

        pipe1.SetActive(true);

        // Never exits, so the machine flips between its two sprites every 0.2 s for as long as
        // this object is active.
        while(true){
            imgOfPipeMachine.sprite = spritePipeMachine1;
            yield return new WaitForSeconds(0.2f);
            imgOfPipeMachine.sprite = spritePipeMachine2;
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator WeightMachineE()
    {
        // Runs alongside PipeMachineE, which is not stopped here.
        imgOfWeightMachine.enabled = true;

        laserTool.SetActive(true);
        while(true){
            imgOfWeightMachine.sprite = spriteWeightMachine1;
            yield return new WaitForSeconds(0.2f);
            imgOfWeightMachine.sprite = spriteWeightMachine2;
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator HeartAnimE()
    {
        yield return new WaitForSeconds(0.1f);
        // Frames 0, 1, 2, 1 make a 0.8 s beat at the 0.2 s pumpDelay; hearts needs at least three
        // sprites.
        while(true){
            imgHeart.sprite = hearts[0];
            yield return new WaitForSeconds(pumpDelay);
            imgHeart.sprite = hearts[1];
            yield return new WaitForSeconds(pumpDelay);
            imgHeart.sprite = hearts[2];
            yield return new WaitForSeconds(pumpDelay);
            imgHeart.sprite = hearts[1];
            yield return new WaitForSeconds(pumpDelay);
        }
    }



    public void FatRemoved(){
        // Same off-screen slide as the other finished tools: local (869, 0) over 0.5 s.
        iTween.MoveTo(laserTool, iTween.Hash("position", new Vector3(869f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        Debug.Log("FatRemovedManager");
        injectionTool.SetActive(true);
    }
    public void InjectionDone(){
        Debug.Log("InjectionDoneManager");
        iTween.MoveTo(injectionTool, iTween.Hash("position", new Vector3(869f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        gelTubeTool.SetActive(true);
    }
    public void GelDirtRemoved(){
        Debug.Log("GelDirtRemovedManager");
        iTween.MoveTo(gelTubeTool, iTween.Hash("position", new Vector3(869f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        sprayTool.SetActive(true);
    }

    public void SprayDirtRemoved(){
        Debug.Log("SprayDirtRemovedManager");
        iTween.MoveTo(sprayTool, iTween.Hash("position", new Vector3(869f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        electricShock.SetActive(true);
    }

    public void ElectricShockDone(){
        electricShockCount++;
        // Acts only from the second call on; the first call just counts.
        if(electricShockCount > 1){
            Debug.Log("ElectricShockDone");
            StartCoroutine(ShockAnimE());
        }
    }
    IEnumerator ShockAnimE()
    {
        yield return new WaitForSeconds(0.1f);
        imgOfElectricShock.enabled = true;
        // Three 0.8 s cycles give 2.4 s of shock frames.
        for (int i = 0; i < 3; i++)
        {
            imgOfElectricShock.sprite = shockSprites[0];
            yield return new WaitForSeconds(pumpDelay);
            imgOfElectricShock.sprite = shockSprites[1];
            yield return new WaitForSeconds(pumpDelay);
            imgOfElectricShock.sprite = shockSprites[2];
            yield return new WaitForSeconds(pumpDelay);
            imgOfElectricShock.sprite = shockSprites[1];
            yield return new WaitForSeconds(pumpDelay);
        }
        imgOfElectricShock.enabled = false;
        StartCoroutine(HeartAnimE());
        // electricTool needs at least two entries, each with a MoveBack receiver.
        electricTool[0].SendMessage("MoveBack");
        electricTool[1].SendMessage("MoveBack");
        yield return new WaitForSeconds(1f);
        RemovedPipe();

    }

    void RemovedPipe(){
        // Slides the shock tool down out of view.
        iTween.MoveTo(electricShock, iTween.Hash("position", new Vector3(0f, -486f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        Debug.Log("now remove Pipe");
        isGameplayDone = true;
        pipeRemoveHintParent.SetActive(true);

    }

    public void GamePlayEnd(){
        pipeRemoveCount++;
        // The popup closes once the count reaches 4, on the fourth call; any later call would
        // start CloseHeartRepair again.
        if(pipeRemoveCount > 3){
            Debug.Log("GameplayEnd");
            // The coroutine is started by name on the popup manager, so it runs on that object.
            _popupManager.StartCoroutine("CloseHeartRepair");
        }
    }

}
