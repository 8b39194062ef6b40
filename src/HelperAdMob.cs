using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections;

public class HelperAdMob :MonoBehaviour{
    public static bool adMobIsAvailable = false;
    private const string DEVICE_TEST="YOUR_TEST_DEVICE_ID_1";
    private const string DEVICE_TEST2="YOUR_TEST_DEVICE_ID_2";
    private const string DEVICE_TEST3="YOUR_TEST_DEVICE_ID_3";
    private const string DEVICE_TEST4="YOUR_TEST_DEVICE_ID_4";
    
    private const string AD_UNIT_ID_BANNER="YOUR_BANNER_AD_UNIT_ID";
    private const string AD_UNIT_ID_INTERSTITIAL="YOUR_INTERSTITIAL_AD_UNIT_ID";

	private BannerView _bannerView;
    private InterstitialAd _interstitial;
    private IEnumerator _loadAdMob;

    public void RequestBanner(){
        // Ads are never requested in the editor.
        if(Application.isEditor) return;
        // Screen width in inches; the larger Leaderboard banner is 728 dp wide, a dp being 1/160
        // inch, so only screens at least 4.55 inches wide get it.
        float screenWidth = ((float)Screen.width/(float)Screen.dpi);
		
        AdSize size=AdSize.Banner;
        if(screenWidth >= 4.55){
            size=AdSize.Leaderboard;
        }	
		
		_bannerView = new BannerView(AD_UNIT_ID_BANNER, size, AdPosition.Bottom);

        // Ads requested on the simulator and on the listed devices are served as test ads.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(DEVICE_TEST)
            .AddTestDevice(DEVICE_TEST2)
            .AddTestDevice(DEVICE_TEST3)
            .AddTestDevice(DEVICE_TEST4)
            .Build();

        // The handlers are attached after LoadAd, so a load that ends at once could be missed.
        _bannerView.LoadAd(request);

		// Called when an ad request has successfully loaded.
		_bannerView.AdLoaded += HandleBannerLoaded;
		// Called when an ad request failed to load.
		_bannerView.AdFailedToLoad += HandleBannerFailedToLoad;
		// Called when an ad is clicked.
		_bannerView.AdOpened += HandleBannerOpened;
		// Called when the user returned from the app after an ad click.
		_bannerView.AdClosing += HandleBannerClosing;
		// Called when the ad is closed.
		_bannerView.AdClosed += HandleBannerClosed;
		// Called when the ad click caused the user to leave the application.
		_bannerView.AdLeftApplication += HandleBannerLeftApplication;
    }
    
    void HandleBannerLoaded(object sender, System.EventArgs args)
	{
	}
    
    void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{

	}
	
	void HandleBannerOpened(object sender, System.EventArgs args)
	{

	}

	void HandleBannerClosing(object sender, System.EventArgs args)
	{

	}

	/// <summary>
	/// When the banner closes it is destroyed and not requested again here.
	/// </summary>
	void HandleBannerClosed(object sender, System.EventArgs args)
	{
		_bannerView.Destroy();
	}
	
	void HandleBannerLeftApplication(object sender, System.EventArgs args)
	{

	}

    /// <summary>
    /// Each call creates a new InterstitialAd, not loaded yet, and overwrites _interstitial, which
    /// cuts the link to any earlier one.
    /// </summary>
    public void RequestInterstitial(){
        // Initialize an InterstitialAd.
        _interstitial = new InterstitialAd(AD_UNIT_ID_INTERSTITIAL);
        adMobIsAvailable=false;
        
        // Create an ad request with the test devices.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(DEVICE_TEST)
            .AddTestDevice(DEVICE_TEST2)
            .AddTestDevice(DEVICE_TEST3)
            .AddTestDevice(DEVICE_TEST4)
            .Build();

        // Load the interstitial with the request.
        _interstitial.LoadAd(request);

		// Called when an ad request has successfully loaded.
		_interstitial.AdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		_interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is clicked.
		_interstitial.AdOpened += HandleInterstitialOpened;
		// Called when the user returned from the app after an ad click.
		_interstitial.AdClosing += HandleInterstitialClosing;
		// Called when the ad is closed.
		_interstitial.AdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		_interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
    }

	void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		adMobIsAvailable=true;
	}
	
	void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		if(_loadAdMob != null) StopCoroutine(_loadAdMob);
	}
	
	void HandleInterstitialOpened(object sender, System.EventArgs args)
	{

	}

	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{

	}

	/// <summary>
	/// After an interstitial closes, the next one is preloaded so it is ready for the next show.
	/// </summary>
	void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		_interstitial.Destroy();
        this.RequestInterstitial();
	}
	
	void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{

	}

	/// <summary>
	/// Returns true only if an ad was shown. When no interstitial exists yet, it starts loading one
	/// and returns false.
	/// </summary>
	public bool ShowInterstitial(){
		if(_interstitial != null){
			if (_interstitial.IsLoaded()) {
				_interstitial.Show();
				return true;
			}
		}else{
            this.RequestInterstitial();
        }
		return false;
	}

	public IEnumerator RetryAdMob(){
		//wait until correct reload Ad
		yield return StartCoroutine(_loadAdMob = LoadAdMob());
		yield return StartCoroutine(LaunchAd());
	}

	/// <summary>
	/// Waits by polling every 0.1 s until an interstitial has loaded; when RetryAdMob runs it, a
	/// failed load stops the wait.
	/// </summary>
	public IEnumerator LoadAdMob() {
		if(_interstitial != null) _interstitial.Destroy();
		this.RequestInterstitial();
		//wait until an ad is available
		while (!adMobIsAvailable) {
			yield return new WaitForSeconds (0.1f);
		}
	}
    
    public IEnumerator LaunchAd() {
		ShowInterstitial();
		yield return null;
	}
}
