/*
 * Implements the ad provider interface with no ads at all: every availability check returns false
 * and every show and hide method does nothing, so callers that check availability never show
 * anything.
 */
using System;
using UnityEngine;

public class InMobiCustomManager : PersistentLocalSingleton<InMobiCustomManager>, AdProviderInterface
{
	#region Banner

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

	public bool hasInterstitial()
     {
		return false;
	}

	public void showInterstitial(Action onClick, Action onClose)
	{
	}

	#endregion

	#region Video
	public bool hasVideo(string placement)
    {
		return false;
	}

	public void showVideo(string placement, Action onRewardAction)
    { 
	}
	#endregion
}
