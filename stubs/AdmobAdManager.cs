// Stand-in for the AdMob ad service: no ad network; it logs each interstitial request.
using UnityEngine;

public class AdmobAdManager : MonoBehaviour {
	public static AdmobAdManager admobinstance ;
	
	void Awake () {
		admobinstance = this ;
	}
	
	public void LoadInterstitialAds () {
		Debug.Log("interstitial ad requested") ;
	}
}
