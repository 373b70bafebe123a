/*
 * Shows a Google AdMob smart banner at the top of the screen unless StoreBilling on the
 * StoreManager object reports a paid purchase, and keeps itself across scene loads. The banner is
 * hidden when scene index 1 loads and shown again on other scenes. AmazonAdManagerScript and
 * NormalBoxCollision call showAd and hideAd, and the AmazonAds flag keeps showAd from showing this
 * banner while an Amazon ad is up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdManagerScript : MonoBehaviour {
	private BannerView bannerView;
	public bool AmazonAds = false;
	private GameObject storeManagerObj;
	private StoreBilling storeBillingScr;
	/// <summary>
	/// Copied once in Start, and every bannerView call is guarded by it because the banner is only
	/// created when this is false.
	/// </summary>
	private bool paid;	
	private string adUnitId = "YOUR_AD_UNIT_ID";
	
	void Start () {
		storeManagerObj = GameObject.Find("StoreManager");
		storeBillingScr = storeManagerObj.GetComponent<StoreBilling>();
		
		if(storeBillingScr.paid){
			paid = true;
		}
		
		DontDestroyOnLoad(transform.gameObject);
		
		if(!paid){
			bannerView = new BannerView(
				adUnitId, AdSize.SmartBanner,AdPosition.Top);
	
			AdRequest request = new AdRequest.Builder()
				.Build();
			bannerView.LoadAd(request);
		}
	}

	void Update () {

	}
	
	void OnLevelWasLoaded(int level) {
		if(level == 1 && !paid){
			Debug.Log("Hiding Google ad on level load");
			bannerView.Hide();
		}
		else if(!AmazonAds && !paid){
			bannerView.Show();
		}
	}
	
	public void showAd() {
		if(!AmazonAds && !paid){
			bannerView.Show();
		}
	}

	public void hideAd() {
		if(!paid){
			Debug.Log("Hiding Google ad");
			bannerView.Hide();
		}
	}
}
