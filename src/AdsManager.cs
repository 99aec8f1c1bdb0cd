/*
 * Picks an ad provider at scene start by looking for a GoogleAds or AmazonAds root object. On
 * ShowAds it asks that provider's component for one interstitial, but only while the provider's
 * showNum is still 0.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public string AdsType = string.Empty;

	private void Start ()
	{
		// GoogleAds wins if both roots exist; with neither, AdsType stays empty and ShowAds does
		// nothing.
		if (GameObject.Find ("GoogleAds") != null) {
			this.AdsType = "google";
		} else if (GameObject.Find ("AmazonAds") != null) {
			this.AdsType = "amazon";
		}
	}

	public void ShowAds ()
	{
		if (this.AdsType == "google") {
			adsChartboost chartboost = GameObject.Find ("GoogleAds").transform.Find ("adsChartboost").GetComponent<adsChartboost> ();
			if (chartboost.showNum == 0) {
				chartboost.ShowIn ();
				Debug.LogWarning ("SHOW FINAL INTERSTETIAL");
			}
		}
		if (this.AdsType == "amazon") {
			lanridorAmazon amazon = GameObject.Find ("AmazonAds").transform.Find ("lanridorAmazon").GetComponent<lanridorAmazon> ();
			if (amazon.showNum == 0) {
				amazon.ShowIn ();
				Debug.LogWarning ("SHOW FINAL INTERSTETIAL");
			}
		}
	}
}
