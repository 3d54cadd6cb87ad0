/*
 * Wraps the Chartboost SDK as an ad provider. CustomStart reads the app id and signature from the
 * local data singleton, registers the logging handlers and creates the SDK, but skips all of this
 * in the editor or when either value is empty. Once the SDK reports initialized, Update
 * re-requests any missing interstitial or rewarded video cache every 31 frames while updateAds is
 * set. It also pauses music when an impression appears and restores it when the impression goes
 * away. showInterstitial and showVideo attach self-removing delegates to the SDK's static events
 * and detach them again on close, completion or load failure.
 */
using UnityEngine;
using ChartboostSDK;
using System;

public class ChartboostCustomManager : PersistentLocalSingleton<ChartboostCustomManager>, AdProviderInterface
{
	/// <summary>
	/// Every cache, availability check and show in this class uses this one location, so the
	/// placement arguments of hasVideo and showVideo have no effect.
	/// </summary>
	readonly CBLocation defaultLocation = CBLocation.Default;

    /// <summary>
    /// Frames since the last cache check in Update; it is reset to 0 after each check.
    /// </summary>
    private int frameCount = 0;

	/// <summary>
	/// Public, so Unity serializes it and it can be set from outside. When false, Update stops the
	/// periodic cache requests but still pauses and restores music around impressions.
	/// </summary>
	public bool updateAds = true;

    /// <summary>
    /// Holds whether an impression was visible on the previous Update, so music is paused or
    /// restored only on the frame the visibility changes, not on every frame.
    /// </summary>
    private bool hadImpressionVisible;

    protected override void CustomStart() {
        // Returns before reading credentials or registering delegates, so this method makes no
        // Chartboost calls in the editor.
        if (Application.isEditor){
            return;
        }

		string appId = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.chartboostId.platformValue;
		string appSignature = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.chartboostSignature.platformValue;
		print(string.Format("[ChartboostCustomManager] Chartboost init! {0}", appId));
		// If either credential is null or empty, the SDK is never created and only a warning is
		// logged.
		if(!string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature))
		{
			// Handlers are attached before the SDK is created, so events raised during creation
			// already have listeners.
			SetupDelegates();
			Chartboost.CreateWithAppId(appId, appSignature);
			Chartboost.setMediation(CBMediation.AdMob, "1.0"); // Mediation
			// With auto caching on, the SDK can fetch ads by itself; Update still issues explicit
			// cache calls for anything that is missing.
			Chartboost.setAutoCacheAds(true); // Automatic caching

			Chartboost.setShouldRequestInterstitialsInFirstSession(true);
			Chartboost.setShouldDisplayLoadingViewForMoreApps(false);
			Chartboost.setShouldPauseClickForConfirmation(false);
		}
		else
		{
			Debug.LogWarning("[ChartboostCustomManager] Null appId or appSignature!");
		}
	}

	void Update()
	{
		if (Chartboost.isInitialized())
		{
			if (updateAds) {
				frameCount++;

				// The counter must exceed 30, so a check runs on every 31st frame; at 60 fps that
				// is about twice a second.
				if (frameCount > 30) {

					// A cache is only requested when nothing is ready at the location, so an
					// already loaded ad is not fetched again.
					if (!Chartboost.hasInterstitial(defaultLocation)) {
						Chartboost.cacheInterstitial(defaultLocation);
					}
							
					if (!Chartboost.hasRewardedVideo(defaultLocation)) {
						Chartboost.cacheRewardedVideo(defaultLocation);
					}
						   
					frameCount = 0;

				}
			}

            // First frame with a visible impression: music is paused once and the flag is set.
            if (Chartboost.isImpressionVisible() && !hadImpressionVisible)
            {
                print("ads!!!");
                hadImpressionVisible = true;
                CustomUnitySingletonPersistent<SoundManager>.Instance.pauseAllMusic();
            }

            // First frame after the impression disappears: the flag is cleared and music is
            // restored.
            if(!Chartboost.isImpressionVisible() && hadImpressionVisible)
            {
                print("exit ads!!!");
                hadImpressionVisible = false;
                CustomUnitySingletonPersistent<SoundManager>.Instance.restoreMusic();
            }
		}
	}

	/// <summary>
	/// Attaches the logging handlers below to every listed SDK event; CustomStart calls it once.
	/// These handlers stay attached for the object's lifetime, and the per-show delegates run
	/// alongside them.
	/// </summary>
	void SetupDelegates()
	{
		Chartboost.didInitialize += didInitialize;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didFailToRecordClick += didFailToRecordClick;

		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;

		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	}

	void didInitialize(bool status)
	{
		Debug.Log(string.Format("didInitialize: {0}", status));
	}

	#region Banner

	/// <summary>
	/// Banners are not offered through this provider: hasBanner reports false and showBanner and
	/// hideBanner do nothing.
	/// </summary>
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

	#endregion

	#region Interstitial

	/// <summary>
	/// Reports whether an interstitial is cached at the default location; Update keeps requesting
	/// one when it is missing.
	/// </summary>
	public bool hasInterstitial()
	   {
	       return Chartboost.hasInterstitial(defaultLocation);
	   }

	   /// <summary>
	   /// All three delegates are subscribed before the show call, so events raised by this show
	   /// reach them.
	   /// </summary>
	   public void showInterstitial(Action onClick, Action onClose)
	 {
        // Only the close or failure handler removes this click handler, so onClick can run for
        // every click during one impression.
        Action<CBLocation> onClickLocal = (CBLocation location) =>
        {
            if (onClick != null)
                onClick();
        };
        Chartboost.didClickInterstitial += onClickLocal;

        // These are declared as null first so that each lambda can refer to itself and the others
        // when it unsubscribes.
        Action<CBLocation> onFinishedLocal = null;
        Action<CBLocation, CBImpressionError> onFailedLocal = null;
        onFinishedLocal = (CBLocation location) =>
        {
            Debug.Log("Chartboost Custom: didCloseInterstitial " + location);
            // Close detaches all three handlers before calling onClose, so later interstitials do
            // not call this caller's callbacks.
            Chartboost.didCloseInterstitial -= onFinishedLocal;
            Chartboost.didClickInterstitial -= onClickLocal;
            Chartboost.didFailToLoadInterstitial -= onFailedLocal;
            if (onClose != null)
                onClose();
        };
        Chartboost.didCloseInterstitial += onFinishedLocal;

        // A load failure only detaches the handlers; neither onClose nor onClick is called.
        onFailedLocal = (CBLocation location, CBImpressionError error) =>
        {
            Chartboost.didFailToLoadInterstitial -= onFailedLocal;
            Chartboost.didCloseInterstitial -= onFinishedLocal;
            Chartboost.didClickInterstitial -= onClickLocal;
        };
        Chartboost.didFailToLoadInterstitial += onFailedLocal;

        Chartboost.showInterstitial(defaultLocation);

    }

    #endregion

    #region Video
    public bool hasVideo(string placement)
	{
        return Chartboost.hasRewardedVideo(defaultLocation);
	}

	/// <summary>
	/// Returns whatever CBExternal.onBackPressed returns for the back-button press.
	/// </summary>
	public bool onBackPressed()
	{
		return CBExternal.onBackPressed();
	}

	/// <summary>
	/// Uses the same pattern as showInterstitial: completion runs onRewardAction, while a close or
	/// a load failure only detaches the delegates.
	/// </summary>
	public void showVideo(string placement, Action onRewardAction)
	{
			Action<CBLocation, int> onFinishedLocal = null;
	        onFinishedLocal = (CBLocation location, int reward) =>
	        {
	            Debug.Log("Chartboost Custom: didCompleteRewardedVideo " + location);
                // The completion handler removes only itself, so the close handler added below
                // still fires and detaches the remaining two.
                Chartboost.didCompleteRewardedVideo -= onFinishedLocal;

				if(onRewardAction != null)
					onRewardAction();
	        };
	        Chartboost.didCompleteRewardedVideo += onFinishedLocal;

	        Action<CBLocation> onSkippedLocal = null;
	        Action<CBLocation, CBImpressionError> onFailedLocal = null;
	        // If the close event arrives before completion, this removes the completion handler
	        // and onRewardAction does not run for this show.
	        onSkippedLocal = (CBLocation location) =>
	        {
                Chartboost.didCloseRewardedVideo -= onSkippedLocal;
                Chartboost.didCompleteRewardedVideo -= onFinishedLocal;
                Chartboost.didFailToLoadRewardedVideo -= onFailedLocal;
    
            };
	        Chartboost.didCloseRewardedVideo += onSkippedLocal;

	        // A load failure detaches every delegate without granting a reward.
	        onFailedLocal = (CBLocation location, CBImpressionError error) =>
	        {
                Chartboost.didFailToLoadRewardedVideo -= onFailedLocal;
                Chartboost.didCompleteRewardedVideo -= onFinishedLocal;
                Chartboost.didCloseRewardedVideo -= onSkippedLocal;
    
            };
	        Chartboost.didFailToLoadRewardedVideo += onFailedLocal;

	        // Call show
	        Chartboost.showRewardedVideo(defaultLocation);
	}
	#endregion


	/// <summary>
	/// This and the handlers that follow only log the event; the shouldDisplay ones return true, so
	/// the SDK is allowed to show every ad.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("Chartboost: didFailToLoadInterstitial: {0} at location {1}", error, location));
	}

	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: didDismissInterstitial: " + location);
	}

	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: didCloseInterstitial: " + location);
	}

	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: didClickInterstitial: " + location);
	}

	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: didCacheInterstitial: " + location);
	}

	/// <summary>
	/// Always returns true, so no interstitial display is vetoed here.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: shouldDisplayInterstitial: " + location);
		return true;
	}

	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("Chartboost: didDisplayInterstitial: " + location);
	}


  


	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("Chartboost: didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}

	void didDismissMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("Chartboost: didDismissMoreApps at location: {0}", location));
	}

	void didCloseMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("Chartboost: didCloseMoreApps at location: {0}", location));
	}

	void didClickMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("Chartboost: didClickMoreApps at location: {0}", location));
	}

	void didCacheMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("Chartboost: didCacheMoreApps at location: {0}", location));
	}

	bool shouldDisplayMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("Chartboost: shouldDisplayMoreApps at location: {0}", location));
		return true;
	}

	void didDisplayMoreApps(CBLocation location)
	{
		Debug.Log("Chartboost: didDisplayMoreApps: " + location);
	}

	void didFailToRecordClick(CBLocation location, CBClickError error)
	{
		Debug.Log(string.Format("Chartboost: didFailToRecordClick: {0} at location: {1}", error, location));
	}

	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("Chartboost: didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}

	void didDismissRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: didDismissRewardedVideo: " + location);
	}

	void didCloseRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: didCloseRewardedVideo: " + location);
	}

	void didClickRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: didClickRewardedVideo: " + location);
	}

	void didCacheRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: didCacheRewardedVideo: " + location);
	}

	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: shouldDisplayRewardedVideo: " + location);
		return true;
	}

	/// <summary>
	/// The reward amount is only logged; showVideo's completion handler does not pass it on to
	/// onRewardAction.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Debug.Log(string.Format("Chartboost: didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}

	void didDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("Chartboost: didDisplayRewardedVideo: " + location);
	}

	void didCacheInPlay(CBLocation location)
	{
		Debug.Log("Chartboost: didCacheInPlay called: " + location);
	}

	void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("Chartboost: didFailToLoadInPlay: {0} at location: {1}", error, location));
	}



	void didPauseClickForConfirmation()
	{
		Debug.Log("Chartboost: didPauseClickForConfirmation called");
	}

	void willDisplayVideo(CBLocation location)
	{
		Debug.Log("Chartboost: willDisplayVideo: " + location);
	}
}
