/*
 * Contract for ad network components: banners, interstitials and rewarded video per placement,
 * each with an availability check and callbacks.
 */
using System;

public interface AdProviderInterface {
	bool hasBanner();
	void showBanner(string bannerAlignment, Action onClickAction);
	void hideBanner();
	bool hasInterstitial();
	void showInterstitial(Action onClick, Action onClose);
	bool hasVideo(string placement);
	void showVideo(string placement, Action onRewardAction);
}
