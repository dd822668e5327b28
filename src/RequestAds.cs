/*
 * Assigns itself as instance in Awake; every ad request, show, hide and cleanup method has an
 * empty body.
 */
using UnityEngine;

public class RequestAds : MonoBehaviour {

	public static RequestAds instance;
	
	void Awake () {
		instance = this;
	}
	
	public void RequestInterstitial () {
		
	}
	
	public void ShowInterstitial () {
		
	}
	
	public void CleanupInterstitial () {
		
	}
	
	public void RequestBanner () {
		
	}
	
	public void HideBanner() {
		
	}
	
	public void CleanupBanner () {
		
	}
	
}
