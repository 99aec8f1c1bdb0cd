/*
 * Shows one Chartboost interstitial about a second after start and, if showInGame is set, another
 * every ShowDelay seconds. showNum counts only ShowIn calls, so AdsManager skips its interstitial
 * once any ShowIn has run.
 */
using System.Collections;
using UnityEngine;

public class adsChartboost : MonoBehaviour
{
	private bool show;
	public bool showInGame;
	public int ShowDelay;
	private float btimer;
	public int showNum;

	private void Start ()
	{
		this.show = false;
		base.StartCoroutine ("Delay");
		this.btimer = 0f;
	}

	private IEnumerator Delay ()
	{
		yield return new WaitForSeconds (1f);
		this.show = true;
	}

	public void ShowIn ()
	{
		this.showNum++;
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	private void Update ()
	{
		this.btimer += Time.deltaTime;
		// A ShowDelay of 0 turns the repeat timer off.
		if (this.btimer > this.ShowDelay && this.ShowDelay != 0 && this.showInGame) {
			this.ShowIn ();
			this.btimer = 0f;
		}
	}

	private void OnGUI ()
	{
		// The flag is cleared first because OnGUI can run several times per frame.
		if (this.show == true) {
			this.show = false;
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			Debug.Log ("ads");
		}
	}
}
