// Stand-in for the ad network behind the Google Mobile Ads plug-in: an interstitial loads at once
// and "shows" by printing that it shows. No ad is fetched and nothing is paid.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		private string adUnitId;
		private bool loaded;

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			loaded = false;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = adUnitId != null;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			if (loaded)
				Debug.Log("Interstitial ad " + adUnitId + " shows");
			loaded = false;
		}

		public void DestroyInterstitial()
		{
			adUnitId = null;
			loaded = false;
		}
	}
}
