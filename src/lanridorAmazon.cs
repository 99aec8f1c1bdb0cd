/*
 * Drives Amazon ads through EasyAmazonAdsManager. Start initialises the SDK and, if
 * lanridorIsInter is set, caches an interstitial that OnGUI shows once about 2.5 seconds later.
 * OnGUI also shows a single 468x60 banner at top or bottom when lanridorIsBanner is set. ShowIn,
 * called by the ShowDelay timer or by AdsManager, caches and shows another interstitial after a
 * short delay and counts calls in showNum. SDK events are subscribed while the component is
 * enabled and write status text to the log and to message, which DoWindow draws under its test
 * buttons.
 */
using System.Collections;
using UnityEngine;

public class lanridorAmazon : MonoBehaviour
{
	public bool lanridorTest;

	public string lanridorAppId;

	public bool lanridorBannerTop;

	public bool lanridorIsBanner;

	public bool lanridorIsInter;

	private bool lanridorIsCacheInt;

	/// <summary>
	/// Set by DelayInterstetial and consumed by OnGUI, so the startup interstitial shows once.
	/// </summary>
	private bool showInt;

	/// <summary>
	/// Guards OnGUI so the banner request is sent only once.
	/// </summary>
	private bool showBanner;
	private Rect centered;
	/// <summary>
	/// Tracks whether the SDK has reported a loaded interstitial; it decides which DoWindow
	/// interstitial button is enabled.
	/// </summary>
	private bool isInterstitialReady;

	/// <summary>
	/// Incremented at each ShowIn call, before the ad appears; AdsManager calls ShowIn only while
	/// it is 0.
	/// </summary>
	public int showNum;

	private float btimer;
	public bool showInGame = false;
	public int ShowDelay;
	private string message = "Ready...";

	private void Start ()
	{
		// Resetting here discards any inspector value, so each scene starts with zero shows
		// counted.
		showNum = 0;
		// Initialises with an auto-sized top-centre banner setting; OnGUI overrides size and
		// placement before it shows a banner.
		EasyAmazonAdsManager.Init (this.lanridorAppId, AmazonBannerSize.AUTO, AmazonBannerPlacement.TOP_CENTER, this.lanridorTest, true);
		if (this.lanridorIsInter) {
			// Coroutines are started by name here, so the string must match the method name
			// exactly.
			base.StartCoroutine ("DelayInterstetial");
		}
	}

	private IEnumerator DelayInterstetial ()
	{
		// Waits half a second before caching, then 2 more seconds before letting OnGUI show it,
		// 2.5 seconds after Start in all.
		yield return new WaitForSeconds (0.5f);
		EasyAmazonAdsManager.CacheInterstitial (false);
		yield return new WaitForSeconds (2f);
		showInt = true;
	}

	private Rect CenterRect (Rect rect)
	{
		// A 400x200 rect on a 1920x1080 screen gets x 760 and y 440.
		rect.x = (Screen.width - rect.width) / 2f;
		rect.y = (Screen.height - rect.height) / 2f;
		return rect;
	}

	private void SetMessage (string msg)
	{
		// Status goes both to the log and to message, the label DoWindow draws last.
		Debug.LogWarning (msg);
		this.message = msg;
	}

	private IEnumerator ShowInterstetial ()
	{
		// Each call caches a fresh interstitial and shows it 1.75 seconds after ShowIn, without
		// waiting for the loaded event.
		yield return new WaitForSeconds (0.5f);
		EasyAmazonAdsManager.CacheInterstitial (false);
		yield return new WaitForSeconds (1.25f);
		EasyAmazonAdsManager.ShowInterstitial (false);

	}

	public void ShowIn ()
	{
		// showNum rises at once, so a check right after this call already sees the request even
		// though the ad shows later.
		this.showNum++;
		base.StartCoroutine ("ShowInterstetial");
	}

	private void Update ()
	{
		this.btimer += Time.deltaTime;
		// A ShowDelay of 0 disables the repeat; otherwise btimer resets after each request, so
		// ShowDelay 90 gives one every 90 seconds while showInGame is true.
		if (this.btimer > this.ShowDelay && this.ShowDelay != 0 && this.showInGame) {
			this.ShowIn ();
			this.btimer = 0f;
		}
	}

	private void OnGUI ()
	{
		// Both branches use a 468x60 banner and differ only in placement.
		if (this.lanridorIsBanner) {
			if (!this.showBanner) {
				this.showBanner = true;
				if (this.lanridorBannerTop) {
					EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E468X60;
					EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
					EasyAmazonAdsManager.ShowBanner ();
				} else {
					EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E468X60;
					EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.BOTTOM_CENTER;
					EasyAmazonAdsManager.ShowBanner ();
				}
			}
		}
		if (this.lanridorIsInter && this.showInt) {
			// The flag is cleared before showing so repeated OnGUI calls do not show it again.
			this.showInt = false;
			EasyAmazonAdsManager.ShowInterstitial (false);
			Debug.Log ("Show interstetial");
		}
	}

	private void DoWindow (int windowID)
	{
		// Buttons share 80% of the screen height in 16 rows, giving 54 pixels each on a 1080-pixel
		// screen.
		float height = Screen.height * 0.8f / 16f;
		// These font sizes change the shared GUI skin, so they also affect later GUI drawing
		// elsewhere.
		GUI.skin.button.fontSize = 24;
		GUI.skin.label.fontSize = 24;
		GUI.skin.toggle.fontSize = 24;
		if (GUILayout.Button ("Init", GUILayout.Height (height))) {
			EasyAmazonAdsManager.Init (this.lanridorAppId, AmazonBannerSize.AUTO, AmazonBannerPlacement.TOP_CENTER, this.lanridorTest, true);
		}
		if (GUILayout.Button ("Create Auto Banner, top-center", GUILayout.Height (height))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.AUTO;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner ();
		}
		if (GUILayout.Button ("Create 1024x50 banner, top-center", GUILayout.Height (height))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E1024X50;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner ();
		}
		if (GUILayout.Button ("Create 300x250 banner, top-center", GUILayout.Height (height))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E300X250;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner ();
		}
		if (GUILayout.Button ("Create 728x90 banner, bottom-center", GUILayout.Height (height))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E728X90;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.BOTTOM_CENTER;
			EasyAmazonAdsManager.ShowBanner ();
		}
		if (GUILayout.Button ("Refresh banner", GUILayout.Height (height))) {
			EasyAmazonAdsManager.RefreshBanner ();
		}
		if (GUILayout.Button ("Test Geolocation, Age", GUILayout.Height (height))) {
			// Targeting values set here stay set on the manager for later banners.
			EasyAmazonAdsManager.targetAge = 1;
			EasyAmazonAdsManager.isGeolocationEnabled = true;
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.AUTO;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner ();
		}
		// The button label shows the current mode; pressing it flips isFixedSize and reshows the
		// banner in the other mode.
		if (EasyAmazonAdsManager.isFixedSize) {
			if (GUILayout.Button ("Ads use fixed pixel size", GUILayout.Height (height))) {
				EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
				EasyAmazonAdsManager.ShowBanner ();
			}
		} else if (GUILayout.Button ("Scale ads to fill screen width", GUILayout.Height (height))) {
			EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
			EasyAmazonAdsManager.ShowBanner ();
		}
		if (GUILayout.Button ("Hide banner", GUILayout.Height (height))) {
			EasyAmazonAdsManager.HideBanner ();
		}
		GUILayout.Label (string.Empty);
		// GUI.enabled greys out the cache button while an interstitial is ready and the show
		// button while none is; the last value also applies to the label below.
		GUI.enabled = !this.isInterstitialReady;
		if (GUILayout.Button ("Cache an interstitial", GUILayout.Height (height))) {
			EasyAmazonAdsManager.CacheInterstitial (false);
		}
		GUI.enabled = this.isInterstitialReady;
		if (GUILayout.Button ("Show cached interstitial", GUILayout.Height (height))) {
			EasyAmazonAdsManager.ShowInterstitial (false);
		}
		GUILayout.Label (this.message);
	}

	private void OnEnable ()
	{
		// The manager's events are static, so handlers are added on enable and removed in
		// OnDisable; left attached they would call into this component after it is disabled or
		// destroyed.
		EasyAmazonAdsManager.onInit += this.OnInit;
		EasyAmazonAdsManager.onFailedToInit += this.OnFailedToInit;
		EasyAmazonAdsManager.onBannerLoaded += this.OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad += this.OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded += this.OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed += this.OnBannerCollapsed;
		EasyAmazonAdsManager.onInterstitialLoaded += this.OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad += this.OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed += this.OnInterstitialDismissed;
	}

	private void OnDisable ()
	{
		EasyAmazonAdsManager.onInit -= this.OnInit;
		EasyAmazonAdsManager.onFailedToInit -= this.OnFailedToInit;
		EasyAmazonAdsManager.onBannerLoaded -= this.OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad -= this.OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded -= this.OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed -= this.OnBannerCollapsed;
		EasyAmazonAdsManager.onInterstitialLoaded -= this.OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad -= this.OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed -= this.OnInterstitialDismissed;
	}

	private void OnInit (string version)
	{
		this.SetMessage ("Amazon Ads API ready: " + version);
	}

	private void OnFailedToInit (string error)
	{
		this.SetMessage ("Amazon Ads API failed to initialise: " + error);
	}

	private void OnBannerLoaded (AmazonAdProperties props)
	{
		// Builds a multi-line status from the loaded banner's properties.
		this.SetMessage ("Banner successfully loaded\n" +
		                 "  adType: " + props.adType + "\n" +
		                 "  canExpand: " + props.canExpand + "\n" +
		                 "  canPlayAudio: " + props.canPlayAudio + "\n" +
		                 "  canPlayVideo: " + props.canPlayVideo + "\n");
	}

	private void OnBannerFailedToLoad (string error)
	{
		this.SetMessage ("Banner failed to load: " + error);
	}

	private void OnBannerExpanded ()
	{
		this.SetMessage ("Banner expanded");
	}

	private void OnBannerCollapsed ()
	{
		this.SetMessage ("Banner collapsed");
	}

	private void OnInterstitialFailedToLoad (string error)
	{
		// A failed load or a dismissal clears the ready flag, so DoWindow offers caching again.
		this.isInterstitialReady = false;
		this.SetMessage ("Interstitial failed to load: " + error);
	}

	private void OnInterstitialLoaded (AmazonAdProperties props)
	{
		// Only this event sets the ready flag.
		this.isInterstitialReady = true;
		this.SetMessage ("Interstitial successfully loaded\n" +
		                 "  adType: " + props.adType + "\n" +
		                 "  canExpand: " + props.canExpand + "\n" +
		                 "  canPlayAudio: " + props.canPlayAudio + "\n" +
		                 "  canPlayVideo: " + props.canPlayVideo + "\n");
	}

	private void OnInterstitialDismissed ()
	{
		this.isInterstitialReady = false;
		this.SetMessage ("Interstitial dismissed");
	}
}
