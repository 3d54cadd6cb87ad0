/*
 * Routes ad requests to provider components among its own children. Video goes to the first
 * provider with that placement and an interstitial to the first provider that has one.
 */
using System;

public class GlobalAdManager : CustomUnitySingletonPersistent<GlobalAdManager> {
	AdProviderInterface[] providers {
		// Queried again on every access, inactive children included, so provider order follows the
		// hierarchy.
		get { return GetComponentsInChildren<AdProviderInterface>(true); }
	}

	AdProviderInterface videoProvider(string placement) {
		foreach (AdProviderInterface p in providers) {
			if (p.hasVideo(placement))
				return p;
		}
		// Null means no provider has the placement; showVideoAds then does nothing and the reward
		// callback is never called.
		return null;
	}

	public bool hasVideo(string placement) {
		return videoProvider(placement) != null;
	}

	public void showVideoAds(Action onReward, string placement) {
		AdProviderInterface p = videoProvider(placement);
		if (p != null)
			p.showVideo(placement, onReward);
	}

	public void showInterstitial(string placement, Action onClose) {
		foreach (AdProviderInterface p in providers) {
			if (p.hasInterstitial()) {
				p.showInterstitial(null, onClose);
				return;
			}
		}
	}

	public void showAds() {
		showInterstitial("", null);
	}
}
