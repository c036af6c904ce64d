using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;

/// <summary>
/// Demo hookup for the ad plugin; it is passed as the purchase callback target, so
/// PurchaseSuccessful or PurchaseFailed report the result back here.
/// </summary>
public class exampleScript : MonoBehaviour,IGSSInAppPurchases
{
	/// <summary>
	/// Set only by PurchaseSuccessful and never read in this class.
	/// </summary>
	bool purchaseSuccess;
	// this script shows how to use the consoliad plugin
	void Start () 
	{
		//method for event listener for video ads
		//NOTE: you can't show a rewared video ad unless you have a event listener to get a callback 
		//to tell you the video was successfully completed for proper rewasrding
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}
 
 	/// <summary>
 	/// The SKU string has to match the product id exactly, or the purchase cannot resolve to an
 	/// item.
 	/// </summary>
 	public void purchaseIAppItem()
 	{
 		//method to purchase the item
 		PELDERIXInAppPurchases.PurchaseItem("com.pelderix.head.shooter.american.city.sniper.coin_pack1",this);
 	}
 

	public void showBanner() {
		//method to show the banner ad
		Debug.Log("Showing Banner.");
		ConsoliPELDERIXUtills.showBanner ();
	}

	public void hideBanner() {
		//method to hide the banner
		Debug.Log("Hiding Banner.");
		ConsoliPELDERIXUtills.hideBanner();
	}

	public void showExitAd(){
		//exit ad/app true button is pressed
		ConsoliPELDERIXUtills.showExitAd();
		ConsoliPELDERIXUtills.logScreen ("showExitAd");
	}


	public void showRewardedVideo() {
		//method to show the video
		ConsoliPELDERIXUtills.showRewardedVideo();
	}


	/// <summary>
	/// Ad location numbers must match the placements configured for the plugin; 1 is main menu, 2
	/// gameplay, 3 pause.
	/// </summary>
	public void showPauseAd(){
		//pause ad shown at ad location 3
		ConsoliPELDERIXUtills.showAd(3);

	}
	public void showGamePlayAd(){
		//gameplay ad shown at ad location 2
		ConsoliPELDERIXUtills.showAd(2);

	}
	public void showMainMenu(){
		//main menu ad shown at ad location 1
		ConsoliPELDERIXUtills.showAd(1);

	}

	public void logEvent(){
		//log event for the support and user service panel
		ConsoliPELDERIXUtills.logScreen ("testScene");
	}
	public void sendFeedbackEmail(){
		//send email using mail client for the user to give feedback to the developer
		ConsoliPELDERIXUtills.sendFeedbackEmail ();
	}
	public void rateApp(){
		//rate the application button
		ConsoliPELDERIXUtills.openRateApp ();
	}
	public void showAcievements(){
		//show google game center acheivements scene
		GooglePlayCenterWrapper.showAcievements ();
	}
	/// <summary>
	/// An empty leaderboard id is passed, so which board opens is left to the wrapper.
	/// </summary>
	public void showLeaderboard(){
		//show the leaderboard scene on GameCenter
		GooglePlayCenterWrapper.showLeaderboard (string.Empty);
	}

	public void PurchaseSuccessful(string sku)
	{
		//in app purchase success is returned as a callback with the sku to the developer to give the user the reward
		purchaseSuccess=true;
		Debug.Log("Purchase Success with SKU::"+sku);
	}
	public void PurchaseFailed(string sku)
	{
		//in app purchase failed callback is returned to the developer with the sku
		Debug.Log("Purchase Cancelled with SKU::"+sku);
	}
	//Rewarded Video completed calback function
	public void onRewardedVideoAdCompleted(){
		//rewarded video is shown the user is drawn and a callback is received for rewading
		Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
	}
	//Google game center signin success call back
	public void  signinSuccess(){
		//successfuly signed in to the game center
		Debug.Log("Google Game Center SIgned in Success Client.");
	}
	//Google game center signin failure callback
	public void  signinFail(){
		//signed in failure to Google Game Center
		Debug.Log("Google Game Center SIgned in FAIL Client.");

	}
}
