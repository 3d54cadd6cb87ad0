// Stand-in for the AppLovin SDK (AppLovin): a plain ad service, events sent to the listener object by name; lets the scripts run.
using UnityEngine;

public static class AppLovin
{
	static string listener, sdkKey;
	static bool initialized, interstitialReady, rewardedReady;

	static AppLovin() { Host.Resetting += () => { listener = sdkKey = null; initialized = interstitialReady = rewardedReady = false; }; }

	static void Send(string ev)
	{
		GameObject go = listener == null ? null : GameObject.Find(listener);
		if (go != null) go.SendMessage("onAppLovinEventReceived", ev);
	}

	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
	public static void SetSdkKey(string key) { sdkKey = key; }
	public static void InitializeSdk() { initialized = !string.IsNullOrEmpty(sdkKey); }
	public static bool HasPreloadedInterstitial() { return interstitialReady; }
	public static bool IsIncentInterstitialReady() { return rewardedReady; }

	public static void PreloadInterstitial()
	{
		if (!initialized) return;
		interstitialReady = true;
		Send("LOADEDINTER");
	}

	/// <summary>
	/// Reports display and hide at once inside the call; the SDK shows the ad and reports hiding
	/// only when it closes.
	/// </summary>
	public static void ShowInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		if (!initialized) return;
		rewardedReady = true;
		Send("LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial()
	{
		if (!rewardedReady) return;
		rewardedReady = false;
		Send("DISPLAYEDREWARDED");
		Send("REWARDAPPROVED");
		Send("HIDDENREWARDED");
	}
}
