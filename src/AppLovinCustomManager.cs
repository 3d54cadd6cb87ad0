using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class AppLovinCustomManager : PersistentLocalSingleton<AppLovinCustomManager> ,AdProviderInterface
{
    private System.Action onInterstitialAdEnd = () => { };
    private System.Action onVideoAdEnd = () => { };

    protected override void CustomStart()
    {
        base.CustomStart();
        if (Application.isEditor)
        {
            return;
        }
        Debug.Log($"[AppLovinCustomManager]: AppLovinCustomManager Init!");
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.LoadRewardedInterstitial();
        AppLovin.PreloadInterstitial();       
    }

    public void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("LOADEDINTER"))
        {
            Debug.Log("[AppLovinCustomManager]: An interstitial ad was successfully loaded.");
        }

        if (ev.Contains("LOADINTERFAILED"))
        {
            Debug.Log("[AppLovinCustomManager]: The SDK failed to load an interstitial.");
            StartCoroutine(ExecuteAfterTime(5, AppLovin.PreloadInterstitial));
        }

        if (ev.Contains("LOADEDREWARDED"))
        {
            // A rewarded video was successfully loaded
            Debug.Log("[AppLovinCustomManager]: A rewarded video was successfully loaded.");
        }

        if (ev.Contains("LOADREWARDEDFAILED"))
        {
            // A rewarded video failed to load
            Debug.Log("[AppLovinCustomManager]: A rewarded video failed to load.");
            StartCoroutine(ExecuteAfterTime(5, AppLovin.LoadRewardedInterstitial));
        }

        if (ev.Contains("DISPLAYEDINTER"))
        {
            Debug.Log("[AppLovinCustomManager]: An ad was shown.  Pause the game.");
        }

        if (ev.Contains("HIDDENINTER"))
        {
            // An ad was closed; preload the next one.
            Debug.Log("[AppLovinCustomManager]: Ad ad was closed.  Resume the game.");
            onInterstitialAdEnd.Invoke();
            AppLovin.PreloadInterstitial();
        }

        if (ev.Contains("DISPLAYEDREWARDED"))
        {
            // A rewarded video was displayed
            Debug.Log("[AppLovinCustomManager]: A rewarded video was displayed to the user. Pause the game.");
        }

        if (ev.Contains("HIDDENREWARDED"))
        {
            // A rewarded video was closed.  Preload the next rewarded video.
            Debug.Log("[AppLovinCustomManager]: A rewarded video was closed.  Preload the next rewarded video.");
            AppLovin.LoadRewardedInterstitial();
        }

        if (ev.Contains("CLICKED"))
        {
            // An ad was clicked by the user.
            // This means the user is about to leave your application.
            Debug.Log("[AppLovinCustomManager]: An ad was clicked by the user. This means the user will be leaving your application soon.");
        }

        if (ev.Contains("REWARDAPPROVED"))
        {
            // A rewarded video was completed and the reward can be granted.
            Debug.Log("[AppLovinCustomManager]: The AppLovin servers have validated the user's reward.");
            onVideoAdEnd.Invoke();
        }

        if (ev.Contains("REWARDREJECTED"))
        {
            // A rewarded video was not viewed long enough and should not be rewared
            Debug.Log("[AppLovinCustomManager]: The AppLovin servers have rejected the user's reward. This user is most likely fraudulent.");
        }

        if (ev.Contains("REWARDTIMEOUT"))
        {
            // Reward validation server timed out.
            Debug.Log("[AppLovinCustomManager]: The AppLovin servers could not be reached.");
        }

        if (ev.Contains("USERCLOSEDEARLY"))
        {
            // Event called if the user has closed the ad 
            // before reaching the end of playback
            Debug.Log("[AppLovinCustomManager]: The user has closed the ad before reaching the end of playback. You may wish to cancel a previously granted reward since REWARDAPPROVED might be received before USERCLOSEDEARLY.");
        }

        if (ev.Contains("REWARDINFOAPPROVED"))
        {
            // Same as REWARDAPPROVED but event data will contain reward details in a 2-tuple
            // of the format 'CurrencyAmount|CurrencyName' (e.g. '2|Gems').
            Debug.Log("[AppLovinCustomManager]: This event is sent along with REWARDAPPROVED and contains the amount and name of the currency.");
        }
    }

    private IEnumerator ExecuteAfterTime(float time, System.Action endCallback)
    {
        yield return new WaitForSeconds(time);
        endCallback();
    }

    public bool hasBanner()
    {
        return false;
    }

    public void showBanner(string bannerAlignment, Action onClickAction)
    {
        
    }

    public void hideBanner()
    {
    }

    public bool hasInterstitial()
    {
        return !Application.isEditor && AppLovin.HasPreloadedInterstitial();
    }

    public void showInterstitial(Action onClick = null, Action onClose = null)
    {
        if (hasInterstitial())
        {
            Action onEnd = null;
            onEnd = () =>
            {
                Debug.Log("Get interstitial callback!");
                onInterstitialAdEnd -= onEnd;
                if (onClose != null)
                    onClose();
            };
            onInterstitialAdEnd += onEnd;

            AppLovin.ShowInterstitial();
        }
    }

    public bool hasVideo(string placement = "")
    {
        return !Application.isEditor && AppLovin.IsIncentInterstitialReady();
    }

    public void showVideo(string placement = "", Action onRewardAction = null)
    {
        print("Show video " + hasVideo(placement));
        
        if (hasVideo(placement))
        {
            Action onReward = null;
            onReward = () =>
            {
                Debug.Log("Get reward callback!");
                onVideoAdEnd = () => { };
                if (onRewardAction != null)
                    onRewardAction();
            };
            onVideoAdEnd = onReward;
            AppLovin.ShowRewardedInterstitial();
        }
    }
}
