using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Full-screen ad on the object "FullAds": loaded at boot, shown on the result screens.
/// </summary>
public class InterstitialAd : MonoBehaviour {
	public string adUnitId;
	IGoogleMobileAdsInterstitialClient client;

	public void loadInterstitial(){
		if (client == null)
			client = new InterstitialClient ();
		client.CreateInterstitialAd (adUnitId);
		client.LoadAd (new AdRequest ());
	}

	/// <summary>
	/// Shows the ad only once it has loaded, then loads the next one.
	/// </summary>
	public void showInterstitial(){
		if (client != null && client.IsLoaded ()) {
			client.ShowInterstitial ();
		}
		loadInterstitial ();
	}
}
