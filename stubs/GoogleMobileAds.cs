// Stand-in for the Google Mobile Ads SDK, not the SDK itself: no ad network here, so a banner only keeps and
// logs whether it is shown.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { SmartBanner }

	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView {
		// The newest banner made, for tests to read.
		public static BannerView Last;
		public bool Shown { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			Last = this;
			Debug.Log("AdMob: " + adSize + " banner made at " + position);
		}

		// A loaded banner shows.
		public void LoadAd(AdRequest request) {
			Debug.Log("AdMob: banner loaded");
			Show();
		}

		public void Show() {
			Shown = true;
			Debug.Log("AdMob: banner shown");
		}

		public void Hide() {
			Shown = false;
			Debug.Log("AdMob: banner hidden");
		}
	}
}
