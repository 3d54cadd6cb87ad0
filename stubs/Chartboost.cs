// Stand-in for the Chartboost SDK (ChartboostSDK): a plain ad service with one ad per kind; lets the scripts run.
using System;
using System.Reflection;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static readonly CBLocation Default = new CBLocation("Default");
		public override string ToString() { return name; }
	}

	public enum CBMediation { AdMob }
	public enum CBImpressionError { Internal, NoAdFound, SessionNotStarted, ImpressionAlreadyVisible }
	public enum CBClickError { UriInvalid, UriUnrecognized, Internal }

	public static class CBExternal
	{
		/// <summary>
		/// Always false here; the SDK returns true when the back press closed a showing impression.
		/// </summary>
		public static bool onBackPressed() { return false; }
	}

#pragma warning disable 67
	public static class Chartboost
	{
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay, willDisplayVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;

		static Service service;

		static Chartboost()
		{
			Host.Resetting += () =>
			{
				foreach (FieldInfo f in typeof(Chartboost).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
			};
		}

		class Service : MonoBehaviour
		{
			internal bool interstitial, rewarded, showingVideo;
			internal float visible;
			internal CBLocation location;

			void Update()
			{
				if (visible <= 0) return;
				visible -= Time.unscaledDeltaTime;
				if (visible > 0) return;
				if (showingVideo)
				{
					// Always reports a reward of 1; the SDK passes the reward amount set for the
					// location.
					didCompleteRewardedVideo?.Invoke(location, 1);
					didCloseRewardedVideo?.Invoke(location);
					didDismissRewardedVideo?.Invoke(location);
				}
				else
				{
					didCloseInterstitial?.Invoke(location);
					didDismissInterstitial?.Invoke(location);
				}
			}
		}

		/// <summary>
		/// The app id and signature are not checked here; the SDK needs valid ones to start a
		/// session.
		/// </summary>
		public static void CreateWithAppId(string appId, string appSignature)
		{
			if (service == null)
			{
				GameObject go = new GameObject("[Chartboost]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				service = go.AddComponent<Service>();
			}
			didInitialize?.Invoke(true);
		}

		public static bool isInitialized() { return service != null; }
		/// <summary>
		/// These settings are ignored here, while the SDK applies them.
		/// </summary>
		public static void setMediation(CBMediation mediation, string version) { }
		public static void setAutoCacheAds(bool autoCacheAds) { }
		public static void setShouldRequestInterstitialsInFirstSession(bool shouldRequest) { }
		public static void setShouldDisplayLoadingViewForMoreApps(bool shouldDisplay) { }
		public static void setShouldPauseClickForConfirmation(bool shouldPause) { }
		public static bool isImpressionVisible() { return service != null && service.visible > 0; }
		public static bool hasInterstitial(CBLocation location) { return service != null && service.interstitial; }
		public static bool hasRewardedVideo(CBLocation location) { return service != null && service.rewarded; }

		public static void cacheInterstitial(CBLocation location)
		{
			if (service == null) { didFailToLoadInterstitial?.Invoke(location, CBImpressionError.SessionNotStarted); return; }
			service.interstitial = true;
			didCacheInterstitial?.Invoke(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (service == null) { didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.SessionNotStarted); return; }
			service.rewarded = true;
			didCacheRewardedVideo?.Invoke(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			CBImpressionError? error = Refusal(hasInterstitial(location));
			if (error != null) { didFailToLoadInterstitial?.Invoke(location, error.Value); return; }
			if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)) return;
			service.interstitial = false;
			Show(location, false);
			didDisplayInterstitial?.Invoke(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			CBImpressionError? error = Refusal(hasRewardedVideo(location));
			if (error != null) { didFailToLoadRewardedVideo?.Invoke(location, error.Value); return; }
			if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location)) return;
			service.rewarded = false;
			Show(location, true);
			willDisplayVideo?.Invoke(location);
			didDisplayRewardedVideo?.Invoke(location);
		}

		static CBImpressionError? Refusal(bool available)
		{
			if (service == null) return CBImpressionError.SessionNotStarted;
			if (service.visible > 0) return CBImpressionError.ImpressionAlreadyVisible;
			if (!available) return CBImpressionError.NoAdFound;
			return null;
		}

		static void Show(CBLocation location, bool video)
		{
			service.location = location;
			service.showingVideo = video;
			// The impression closes itself after one second of unscaled time, with no click
			// events; SDK impressions stay until the user closes them.
			service.visible = 1;
		}
	}
#pragma warning restore 67
}
