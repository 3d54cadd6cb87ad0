using System;

public class GlobalAdManager : CustomUnitySingletonPersistent<GlobalAdManager> {
	AdProviderInterface[] providers {
		get { return GetComponentsInChildren<AdProviderInterface>(true); }
	}

	public bool hasVideo(string placement) {
		foreach (AdProviderInterface p in providers) {
			if (p.hasVideo(placement))
				return true;
		}
		return false;
	}

	public void showVideoAds(Action onReward, string placement) {
		foreach (AdProviderInterface p in providers) {
			if (p.hasVideo(placement)) {
				p.showVideo(placement, onReward);
				return;
			}
		}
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
