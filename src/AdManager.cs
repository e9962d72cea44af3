/*
 * The game's ad helper: shows and removes the banner through the AdMob plugin and asks for an
 * interstitial when it starts.
 */
using UnityEngine;
using admob;

public class AdManager : MonoBehaviour {
	
	public static AdManager Instance {get;set;}
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		Admob.Instance().loadInterstitial();
	}
	
	public void ShowBanner () {
		Admob.Instance().showBanner();
	}
	
	public void RemoveBanner () {
		Admob.Instance().removeBanner();
	}
}
