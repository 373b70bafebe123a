// Stand-in for the Amazon Mobile Ads plug-in, not the plug-in itself: no ad network can be reached, so a load
// fails unless a test gives it an ad to fill.
using UnityEngine;

namespace com.amazon.mas.cpt.ads {
	public delegate void AdLoadedDelegate(Ad args);

	public delegate void AdFailedToLoadDelegate(Ad args);

	public enum Dock { TOP }

	public enum HorizontalAlign { CENTER }

	public enum AdFit { FIT_TO_SCREEN_WIDTH }

	public class Ad {
	}

	public class Placement {
		public Dock Dock;
		public HorizontalAlign HorizontalAlign;
		public AdFit AdFit;
	}

	public class ApplicationKey {
		public string StringValue;
	}

	public class ShouldEnable {
		public bool BooleanValue;
	}

	public interface IAmazonMobileAds {
		void AddAdLoadedListener(AdLoadedDelegate listener);
		void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener);
		void SetApplicationKey(ApplicationKey key);
		void EnableTesting(ShouldEnable enable);
		void EnableLogging(ShouldEnable enable);
		Ad CreateFloatingBannerAd(Placement placement);
		void LoadAndShowFloatingBannerAd(Ad ad);
		void CloseFloatingBannerAd(Ad ad);
	}

	public class AmazonMobileAdsImpl : IAmazonMobileAds {
		public static AmazonMobileAdsImpl Instance = new AmazonMobileAdsImpl();
		// Set by a test alone: then a load fills and shows the ad.
		public bool adToFill;
		// The ad on screen, if any.
		public Ad shown;
		AdLoadedDelegate loaded;
		AdFailedToLoadDelegate failed;

		public void AddAdLoadedListener(AdLoadedDelegate listener) => loaded += listener;

		public void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener) => failed += listener;

		public void SetApplicationKey(ApplicationKey key) => Debug.Log("Amazon: application key " + key.StringValue);

		public void EnableTesting(ShouldEnable enable) => Debug.Log("Amazon: testing " + enable.BooleanValue);

		public void EnableLogging(ShouldEnable enable) => Debug.Log("Amazon: logging " + enable.BooleanValue);

		public Ad CreateFloatingBannerAd(Placement placement) => new Ad();

		public void LoadAndShowFloatingBannerAd(Ad ad) {
			if (adToFill) {
				shown = ad;
				Debug.Log("Amazon: floating banner loaded and shown");
				loaded?.Invoke(ad);
			}
			else {
				Debug.Log("Amazon: no ad to fill");
				failed?.Invoke(ad);
			}
		}

		public void CloseFloatingBannerAd(Ad ad) {
			if (shown == ad) shown = null;
			Debug.Log("Amazon: floating banner closed");
		}
	}
}
