/*
 * Shows an Amazon floating banner docked at the top unless StoreBilling reports a paid purchase,
 * and works with the AdManagerScript on the same GameObject as a fallback. When the Amazon ad
 * loads, the AdMob banner is hidden and its AmazonAds flag is set. When it fails, the flag is
 * cleared and AdMob shows its banner. SetAppKey must run before DisplayFloatingAd, because it
 * assigns the mobileAds field that the display and close calls use. Loading scene index 1 closes
 * the banner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using com.amazon.mas.cpt.ads;

public class AmazonAdManagerScript : MonoBehaviour
{
	private IAmazonMobileAds mobileAds;
	private Ad ad;
	private string androidKey = "YOUR_AMAZON_APP_KEY";
	private bool firstLoad;
	private AdManagerScript AdMobScr;
	private GameObject storeManagerObj;
	private StoreBilling storeBillingScr;
	private bool paid;
	
	void Start ()
	{
		DontDestroyOnLoad(transform.gameObject);
		storeManagerObj = GameObject.Find("StoreManager");
		storeBillingScr = storeManagerObj.GetComponent<StoreBilling>();
		
		if(storeBillingScr.paid){
			paid = true;
		}
		
		if(!paid){		
			IAmazonMobileAds mobileads = AmazonMobileAdsImpl.Instance;

			// Register to listen to events related to the ads being loaded/failed. 
			mobileads.AddAdLoadedListener (new AdLoadedDelegate (AdLoaded));
			mobileads.AddAdFailedToLoadListener (new AdFailedToLoadDelegate (Failed));

			// Read from this same GameObject; the Failed and AdLoaded callbacks dereference it, so
			// the AdManagerScript must sit beside this one.
			AdMobScr = gameObject.transform.GetComponent<AdManagerScript>();
			SetAppKey();
			DisplayFloatingAd();
		}
	}
	
	void Failed (Ad args)
	{
		AdMobScr.AmazonAds = false;
		AdMobScr.showAd();
	}
	
	void AdLoaded(Ad args)
	{
		Debug.Log("trying to hide AdMob");
		AdMobScr.hideAd();
		AdMobScr.AmazonAds = true;
	}	
	
	public void SetAppKey() {
		mobileAds = AmazonMobileAdsImpl.Instance;
		
		ApplicationKey appKey = new ApplicationKey ();
		appKey.StringValue = androidKey;
		mobileAds.SetApplicationKey (appKey);
		Debug.Log("AppKeySet");
	}
	
	/// <summary>
	/// Relies on mobileAds, so SetAppKey must have run first; the single true flag turns on both
	/// test mode and logging.
	/// </summary>
	public void EnableTesting() {
		ShouldEnable bEnable = new ShouldEnable ();
		bEnable.BooleanValue = true;
		mobileAds.EnableTesting (bEnable);
			
		// Enable logging to see error output in logs
		mobileAds.EnableLogging (bEnable);
	}
	
	public void DisplayFloatingAd() {
		Placement p = new Placement ();
		p.Dock = Dock.TOP;
		p.HorizontalAlign = HorizontalAlign.CENTER;
		p.AdFit = AdFit.FIT_TO_SCREEN_WIDTH;

		ad = mobileAds.CreateFloatingBannerAd (p);
		mobileAds.LoadAndShowFloatingBannerAd (ad);
		
		Debug.Log("Displaying Ad");
	}
	
	void OnLevelWasLoaded(int level) {
		if(level == 1 && !paid){
			Debug.Log("Closing Amazon Ad on scene load");
			mobileAds.CloseFloatingBannerAd(ad);
		}
		else if(!firstLoad && !paid){
			DisplayFloatingAd();
		}
		else{
			firstLoad = false;
		}
	}
	
	public void showAd() {
		if(!paid){
			DisplayFloatingAd();
		}
	}
	
	public void hideAd() {
		if(!paid){
			Debug.Log("Closing Amazon Ad");
			mobileAds.CloseFloatingBannerAd(ad);
		}
	}
}
