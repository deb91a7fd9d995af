/*
 * Boot step: keeps the background alive across scene loads, loads saved settings, applies the
 * saved wallpaper, then hides the ad objects or preloads the interstitial before moving on to
 * 1.1.MainMenu.
 */
using UnityEngine;

public class LoadingUp : MonoBehaviour {
	public Sprite[] wallpaper;
	public GameObject background;
	void Awake(){
		DontDestroyOnLoad(background.gameObject);
		GlobalStatic.LoadXML ();

		// The sprite index is the saved slot plus one, matching CosmesticScript's offset.
		GameObject.Find ("Wallpaper").GetComponent<SpriteRenderer> ().sprite = wallpaper[GlobalStatic.wallpaper + 1];
		if (GlobalStatic.removeAds) {
			GameObject bannerAds = GameObject.Find ("SmallBanner");
			bannerAds.gameObject.SetActive (false);
			GameObject fullAds=GameObject.Find("FullAds");
			fullAds.gameObject.SetActive(false);
		}
		else{
			InterstitialAd fullAd = GameObject.Find("FullAds").gameObject.GetComponent<InterstitialAd>();
			fullAd.loadInterstitial();
		}
		Application.LoadLevel ("1.1.MainMenu");
	}
}
