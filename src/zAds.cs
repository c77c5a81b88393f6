/*
 * Shows one full-screen interstitial ad per scene once levelToLoad.canPlayAds turns true. The
 * first ad is requested five seconds after Start, and every show attempt requests a fresh one.
 * ShowBanner builds and shows a top banner for any caller.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class zAds : MonoBehaviour {

    private BannerView banner;
    private InterstitialAd interstitial;
    private string bannerId = "ca-app-pub-0000000000000000/0000000000";
    private string intertitialId = "ca-app-pub-0000000000000000/0000000000";
    /// <summary>
    /// Latches after the first attempt so Update does not try again. Within this script only Start
    /// clears it.
    /// </summary>
    public bool isShowing;

    void Start () {
        isShowing = false;
        Invoke("Requests", 5);

    }
	
	// Update is called once per frame
	void Update ()
    {
        if(levelToLoad.canPlayAds == true)
        {
            if (isShowing == false)
            {
                ShowInterstitial();
                print("showAD");
                isShowing = true;
            }
            
        }
        
    }
    void Requests()
    {
        RequestInterstitial();
    }
    private void RequestBanner()
    {
        banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
    }
    /// <summary>
    /// Builds a new BannerView on every call.
    /// </summary>
    public void ShowBanner()
    {
        RequestBanner();
        banner.Show();
    }
    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(intertitialId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    public void ShowInterstitial()
    {
        
            // If no ad has loaded yet, nothing is shown, and because the latch is already set
            // there is no retry in this scene.
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                // Requests the next ad right after showing so one can be ready later.
                RequestInterstitial();
            }
        else{
            RequestInterstitial();
        }
           
    }
}
