/*
 * Draws a centred IMGUI window of buttons that drive the static EasyAmazonAdsManager. Each banner
 * button sets the shared bannerSize and bannerPlacement fields just before calling ShowBanner, so
 * the most recent press decides the banner that appears. OnEnable subscribes the handlers below to
 * the manager's events and OnDisable removes them. The handlers write a status string that
 * DoWindow prints at the bottom, and they set isInterstitialReady, which decides which of the two
 * interstitial buttons is clickable.
 */
using UnityEngine;

public class EasyAmazonAdsUIManager : MonoBehaviour
{
	private Rect centered;
	private string message = "Ready...";
	private bool isInterstitialReady;

	void Start() {
		// The rect is full screen width and 80% of screen height; CenterRect then overwrites x and
		// y, so the y passed here is discarded. On a 1000-pixel-tall screen the window is 800 tall
		// at y = 100.
		this.centered = CenterRect(new Rect(0, Screen.height*0.8f, Screen.width, Screen.height*0.8f));
	}
		
	private Rect CenterRect(Rect rect) {
		// Centring uses only the rect's width and height, so a full-width rect gets x = 0.
		rect.x = (Screen.width - rect.width) / 2;
		rect.y = (Screen.height - rect.height) / 2;
		
		return rect;
	}

	private void SetMessage(string msg) {
		// The text is logged as a warning and stored, and it shows up on the next OnGUI pass.
		Debug.LogWarning(msg);
		message = msg;
	}

	void OnGUI() {
		// The rect is computed once in Start, so the window does not follow later changes in
		// screen size.
		GUI.Window(0, centered, DoWindow, string.Empty);
	}
	
	void DoWindow(int windowID) {
		// Each row is a sixteenth of the window height, so an 800-pixel window gives 50-pixel
		// buttons.
		float h = Screen.height * 0.8f / 16.0f;
		// These lines change the styles of the current skin, so the larger font applies to
		// everything drawn afterwards with that skin.
		GUI.skin.button.fontSize = 24;
		GUI.skin.label.fontSize = 24;
		GUI.skin.toggle.fontSize = 24;

		if (GUILayout.Button("Init", GUILayout.Height(h))) {
			EasyAmazonAdsManager.Init();
		}
		
		if (GUILayout.Button("Create Auto Banner, top-center", GUILayout.Height(h))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.AUTO;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner();
		}
		
		if (GUILayout.Button("Create 1024x50 banner, top-center", GUILayout.Height(h))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E1024X50;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner();
		}

		if (GUILayout.Button("Create 300x250 banner, top-center", GUILayout.Height(h))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E300X250;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner();
		}

		if (GUILayout.Button("Create 728x90 banner, bottom-center", GUILayout.Height(h))) {
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.E728X90;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.BOTTOM_CENTER;
			EasyAmazonAdsManager.ShowBanner();
		}
		
		if (GUILayout.Button("Refresh banner", GUILayout.Height(h))) {
			EasyAmazonAdsManager.RefreshBanner();
		}
		
		if (GUILayout.Button("Test Geolocation, Age", GUILayout.Height(h))) {
			// The age and geolocation fields are not reset here, so they stay set for every later
			// ShowBanner call from the other buttons.
			EasyAmazonAdsManager.targetAge = 1;
			EasyAmazonAdsManager.isGeolocationEnabled = true;
			EasyAmazonAdsManager.bannerSize = AmazonBannerSize.AUTO;
			EasyAmazonAdsManager.bannerPlacement = AmazonBannerPlacement.TOP_CENTER;
			EasyAmazonAdsManager.ShowBanner();
		}
		
		// The caption reflects the current mode. Pressing it flips isFixedSize and calls
		// ShowBanner again so the new setting takes effect.
		if (EasyAmazonAdsManager.isFixedSize) {
			if (GUILayout.Button("Ads use fixed pixel size", GUILayout.Height(h))) {
				EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
				EasyAmazonAdsManager.ShowBanner();
			}
		} else {
			if (GUILayout.Button("Scale ads to fill screen width", GUILayout.Height(h))) {
				EasyAmazonAdsManager.isFixedSize = !EasyAmazonAdsManager.isFixedSize;
				EasyAmazonAdsManager.ShowBanner();
			}
		}

		if (GUILayout.Button("Hide banner", GUILayout.Height(h))) {
			EasyAmazonAdsManager.HideBanner();
		}
		
		//
		// Interstitials
		//
		GUILayout.Label(string.Empty);

		// Caching is allowed only while no interstitial is ready, and showing only while one is.
		// GUI.enabled is left at isInterstitialReady, so the message label below is drawn under
		// that setting too.
		GUI.enabled = !isInterstitialReady;
		if (GUILayout.Button("Cache an interstitial", GUILayout.Height(h))) {
			EasyAmazonAdsManager.CacheInterstitial();
		}

		GUI.enabled = isInterstitialReady;
		if (GUILayout.Button("Show cached interstitial", GUILayout.Height(h))) {
			EasyAmazonAdsManager.ShowInterstitial();
		}

		GUILayout.Label(message);
	}

	#region Private Unity lifecycle methods
	private void OnEnable() {
		// Listen to all impression-related events
		EasyAmazonAdsManager.onInit += OnInit;
		EasyAmazonAdsManager.onFailedToInit += OnFailedToInit;
		EasyAmazonAdsManager.onBannerLoaded += OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad += OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded += OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed += OnBannerCollapsed;
		EasyAmazonAdsManager.onInterstitialLoaded += OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad += OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed += OnInterstitialDismissed;
	}

	private void OnDisable() {
		// Remove all delegates
		EasyAmazonAdsManager.onInit -= OnInit;
		EasyAmazonAdsManager.onFailedToInit -= OnFailedToInit;
		EasyAmazonAdsManager.onBannerLoaded -= OnBannerLoaded;
		EasyAmazonAdsManager.onBannerFailedToLoad -= OnBannerFailedToLoad;
		EasyAmazonAdsManager.onBannerExpanded -= OnBannerExpanded;
		EasyAmazonAdsManager.onBannerCollapsed -= OnBannerCollapsed;
		EasyAmazonAdsManager.onInterstitialLoaded -= OnInterstitialLoaded;
		EasyAmazonAdsManager.onInterstitialFailedToLoad -= OnInterstitialFailedToLoad;
		EasyAmazonAdsManager.onInterstitialDismissed -= OnInterstitialDismissed;
	}
	#endregion

	#region Event Handlers
	private void OnInit(string version) {
		SetMessage("Amazon Ads API ready: " + version);
	}

	private void OnFailedToInit(string error) {
		SetMessage("Amazon Ads API failed to initialise: " + error);
	}

	private void OnBannerLoaded(AmazonAdProperties props) {
		SetMessage("Banner successfully loaded\n" + 
		           "  adType: " + props.adType + "\n" +
		           "  canExpand: " + props.canExpand + "\n" + 
		           "  canPlayAudio: " + props.canPlayAudio + "\n" + 
		           "  canPlayVideo: " + props.canPlayVideo + "\n");
	}

	private void OnBannerFailedToLoad(string error) {
		SetMessage("Banner failed to load: " + error);
	}

	private void OnBannerExpanded() {
		SetMessage("Banner expanded");
	}

	private void OnBannerCollapsed() {
		SetMessage("Banner collapsed");
	}

	private void OnInterstitialFailedToLoad(string error) {
		// Clearing the flag enables the cache button again so another attempt can be made.
		isInterstitialReady = false;
		SetMessage("Interstitial failed to load: " + error);
	}
	
	private void OnInterstitialLoaded(AmazonAdProperties props) {
		// This enables the Show button and disables caching until a failure or dismissal clears
		// the flag.
		isInterstitialReady = true;
		SetMessage("Interstitial successfully loaded\n" + 
		           "  adType: " + props.adType + "\n" +
		           "  canExpand: " + props.canExpand + "\n" + 
		           "  canPlayAudio: " + props.canPlayAudio + "\n" + 
		           "  canPlayVideo: " + props.canPlayVideo + "\n");
	}
	
	private void OnInterstitialDismissed() {
		// A new interstitial has to be cached before Show is enabled again.
		isInterstitialReady = false;
		SetMessage("Interstitial dismissed");
	}
	#endregion
}
