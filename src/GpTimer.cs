/*
 * Runs the level's countdown bar. Start picks the total seconds from Constans.GP_NO. BringBar
 * slides the bar in, and two seconds later Timer starts a once-per-second TimerStart tick that
 * lowers the count, redraws the text and drains the bar's fill. At zero the tick stops and the
 * game-over panel scales in. From there, a completed rewarded video matched through
 * Constans.rewardedVideoReward restarts the count at UpgradeValue seconds, while ClickCancel hides
 * the panel and calls Gameover.ShowPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GpTimer : MonoBehaviour
{
	private Image bar;
	private Text timerText;
	private int timer;
	private AdsController _ads;
	public GameObject GameOverPanel;
	public static GpTimer _gpTimer;
	private int totalTime;
	private int upgradeValue;
	private Gameover _gameover;

	public int TotalTime
	{
		get { return totalTime; }
		set { totalTime = value; }
	}

	public int UpgradeValue
	{
		get { return upgradeValue; }
		set { upgradeValue = value; }
	}

	void OnDestroy()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
	}
	void Start () 
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
		UpgradeValue=60;
	    bar=transform.GetChild(0).GetComponent<Image>();
	    timerText=transform.GetChild(1).GetComponent<Text>();
	    
	    DisplayTime(TotalTime);
	    _ads=FindObjectOfType<AdsController>();
	    _gameover=FindObjectOfType<Gameover>();
	    SetTotalTime();
	}

	/// <summary>
	/// Maps the gameplay number to seconds: 3 gives 200, 4 gives 250 and 5 gives 220. Any other
	/// value keeps whatever totalTime already holds, and the result also seeds the running counter.
	/// </summary>
	private void SetTotalTime()
	{
		if(Constans.GP_NO==3)
			totalTime=200;
		if(Constans.GP_NO==4)
			totalTime=250;
		if(Constans.GP_NO==5)
			totalTime=220;
		timer = totalTime;
	}

	public void BringBar()
	{
	    iTween.MoveTo(gameObject,iTween.Hash("position",Vector3.zero,"time",.2f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
	    Invoke("Timer",2);
	}

	public void BarBack()
	{
		CancelInvoke("TimerStart");
	    iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,200,0),"time",.2f,"islocal",true,"delay",.5f,"easetype",iTween.EaseType.easeInBack));
	}

	public void Timer()
	{
	    InvokeRepeating("TimerStart",.1f,1);
	}
	public void TimerStart()
	{
	    if(timer>0)
	    {
	        timer--;
	        DisplayTime(timer);
	        // Each tick removes 1/TotalTime of the fill, so the bar empties as timer reaches zero;
	        // with TotalTime 200 that is 0.005 per second.
	        bar.fillAmount-=(1f / TotalTime);
	    }
	    else
	    {
	        CancelInvoke("TimerStart");
	        Debug.Log("Level Restart");
	        iTween.ScaleTo(GameOverPanel,iTween.Hash("scale",Vector3.one,"time",.2f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
	    }
	}

	public void DisplayTime(float seconds)
	{
	    // Example: 250 seconds gives (250 % 3600) / 60 = 4 and 250 % 60 = 10, shown as "04 : 10".
	    string minutes = ((int)(seconds%3600)/60).ToString("00");
		string secs = (seconds%60).ToString("00");
		timerText.text = minutes + " : " + secs;
	}

	public void RewardedAd()
	{
		Constans.rewardedVideoReward="timer Increase";
		ConsoliGSSUtills.logScreen("Rewarded Video From character Selection");
		ConsoliGSSUtills.showRewardedVideo();
	}

	public void giveRewardOnVideo()
	{
		if(Constans.rewardedVideoReward=="timer Increase")
		{
			print("Shown");
			UpgradeTimer();
			iTween.ScaleTo(GameOverPanel,iTween.Hash("scale",Vector3.zero,"time",.2f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		}
	} 

	public void UpgradeTimer()
	{
		// Cancelling the current tick first keeps it from running alongside the new repeating
		// TimerStart that Invoke("Timer", 1) starts.
		CancelInvoke("TimerStart");
		TotalTime=UpgradeValue;
		DisplayTime(TotalTime);
		timer=TotalTime;
		bar.fillAmount=1; 
		Invoke("Timer",1);

	}
	public void ClickCancel()
	{
		iTween.ScaleTo(GameOverPanel,iTween.Hash("scale",Vector3.zero,"time",.2f,"islocal",true,"easetype",iTween.EaseType.easeInBack));
		_gameover.Invoke("ShowPopup",.2f);
	}
}
