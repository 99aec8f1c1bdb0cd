// Stand-in for the Amazon ad network's plug-in: no network and no ad; each call is logged and
// answered at once with the event the network would raise.
using System;
using UnityEngine;

public enum AmazonBannerSize
{
	AUTO,
	E1024X50,
	E300X250,
	E728X90,
	E468X60
}

public enum AmazonBannerPlacement
{
	TOP_CENTER,
	BOTTOM_CENTER
}

public class AmazonAdProperties
{
	public string adType;
	public bool canExpand;
	public bool canPlayAudio;
	public bool canPlayVideo;
}

public static class EasyAmazonAdsManager
{
	public static AmazonBannerSize bannerSize;
	public static AmazonBannerPlacement bannerPlacement;
	public static int targetAge;
	public static bool isGeolocationEnabled;
	public static bool isFixedSize;
	static bool interstitialCached;

#pragma warning disable CS0067 // the network's failures and banner expansions do not happen here
	public static event Action<string> onInit, onFailedToInit, onBannerFailedToLoad, onInterstitialFailedToLoad;
	public static event Action<AmazonAdProperties> onBannerLoaded, onInterstitialLoaded;
	public static event Action onBannerExpanded, onBannerCollapsed, onInterstitialDismissed;
#pragma warning restore CS0067

	/// <summary>The last flag is taken and not used here.</summary>
	public static void Init (string appId = null, AmazonBannerSize? size = null, AmazonBannerPlacement? placement = null, bool isTesting = false, bool flag = false)
	{
		bannerSize = size ?? bannerSize;
		bannerPlacement = placement ?? bannerPlacement;
		Debug.Log ("Amazon ads: init " + appId + (isTesting ? " for testing" : ""));
		onInit?.Invoke ("stand-in");
	}

	public static void ShowBanner ()
	{
		Debug.Log ("Amazon ads: banner " + bannerSize + " at " + bannerPlacement + (isFixedSize ? ", fixed size" : ", scaled"));
		onBannerLoaded?.Invoke (new AmazonAdProperties { adType = "banner" });
	}

	public static void RefreshBanner () => Debug.Log ("Amazon ads: banner refreshed");

	public static void HideBanner () => Debug.Log ("Amazon ads: banner hidden");

	public static void CacheInterstitial (bool flag = false)
	{
		interstitialCached = true;
		onInterstitialLoaded?.Invoke (new AmazonAdProperties { adType = "interstitial" });
	}

	/// <summary>Shows the cached interstitial, which the player then dismisses; none cached, nothing.</summary>
	public static void ShowInterstitial (bool flag = false)
	{
		if (interstitialCached) {
			interstitialCached = false;
			Debug.Log ("Amazon ads: interstitial shown");
			onInterstitialDismissed?.Invoke ();
		}
	}
}
