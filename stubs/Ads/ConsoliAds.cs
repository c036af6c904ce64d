// Stands in for the ad, purchase and game-services SDKs (not rebuilt): each call prints what it was asked. A rewarded
// video plays nothing and is reported watched to the end; billing answers unpaid unless a test's own call says otherwise.
using System;
using UnityEngine;

public static class ConsoliAds
{
	public static event Action onRewardedVideoAdCompletedEvent;

	internal static void RewardedVideoWatched ()
	{
		EngineHost.Print ("ad: rewarded video watched");
		onRewardedVideoAdCompletedEvent?.Invoke ();
	}
}

public static class ConsoliGSSUtills
{
	public static void logScreen (string screen) { EngineHost.Print ("ad: logScreen " + screen); }

	public static void showAd (int location) { EngineHost.Print ("ad: showAd " + location); }

	public static void showRewardedVideo () { ConsoliAds.RewardedVideoWatched (); }
}

public static class ConsoliPELDERIXUtills
{
	public static void showBanner () { EngineHost.Print ("ad: showBanner"); }

	public static void hideBanner () { EngineHost.Print ("ad: hideBanner"); }

	public static void showExitAd () { EngineHost.Print ("ad: showExitAd"); }

	public static void logScreen (string screen) { EngineHost.Print ("ad: logScreen " + screen); }

	public static void showRewardedVideo () { ConsoliAds.RewardedVideoWatched (); }

	public static void showAd (int location) { EngineHost.Print ("ad: showAd " + location); }

	public static void sendFeedbackEmail () { EngineHost.Print ("ad: sendFeedbackEmail"); }

	public static void openRateApp () { EngineHost.Print ("ad: openRateApp"); }
}

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string sku);

	void PurchaseFailed (string sku);
}

public static class PELDERIXInAppPurchases
{
	/// <summary>False unless a test sets it: the stand-in's store answers every purchase unpaid.</summary>
	public static bool AnswerPaid;

	public static void PurchaseItem (string sku, IGSSInAppPurchases listener)
	{
		EngineHost.Print ("billing: purchase " + sku);
		if (AnswerPaid)
			listener.PurchaseSuccessful (sku);
		else
			listener.PurchaseFailed (sku);
	}
}

public static class GooglePlayCenterWrapper
{
	public static void showAcievements () { EngineHost.Print ("games: showAcievements"); }

	public static void showLeaderboard (string id) { EngineHost.Print ("games: showLeaderboard " + id); }
}
