/*
 * Stand-in for the AdMob plugin (namespace admob). There is no ad network here: an interstitial is
 * ready once one was loaded, showing it uses it up, and what was shown is counted for the host.
 */
namespace admob {
	public class Admob {
		static Admob instance = new Admob();
		public static Admob Instance() { return instance; }

		bool loaded;
		public int interstitialsShown;
		public bool bannerShown;

		public void loadInterstitial() { loaded = true; }
		public bool isInterstitialReady() { return loaded; }
		public void showInterstitial() {
			if (!loaded) return;
			loaded = false;
			interstitialsShown++;
		}
		public void showBanner() { bannerShown = true; }
		public void removeBanner() { bannerShown = false; }
	}
}
