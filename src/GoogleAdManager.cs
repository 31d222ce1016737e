/*
 * Shows Google Mobile Ads banners and interstitials. Start initializes the SDK with AppID, loads
 * one banner and one interstitial, then starts a coroutine that replaces the banner each time
 * NextBannerTime runs out. The coroutine then restores NextBannerTime from ResetTime.
 * ShowInterstitialAd plays the interstitial loaded at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdManager : MonoBehaviour
{
    public string AppID;
    public string BannerID;
    public string InterstitialID;

    private BannerView bannerView;
    private InterstitialAd Interstitial;

    public float NextBannerTime;
    public float ResetTime;

    public static int InterstitialAdTurn;

    void Start()
    {
        // ResetTime must capture the inspector value of NextBannerTime before the coroutine starts
        // decrementing it, because that value is the banner refresh period.
        ResetTime = NextBannerTime;
        MobileAds.Initialize(AppID);
        RequestBannerAd();
        RequestInterstitalAd();
        StartCoroutine("IUpdate");
    }

    public IEnumerator IUpdate()
    {
        while (true)
        {
            NextBannerTime -= Time.deltaTime;
            if (NextBannerTime < 0)
            {
                RequestBannerAd();
                NextBannerTime = ResetTime;
            }
            // Yielding 0 resumes the loop on the next frame, so Time.deltaTime is the correct
            // per-iteration step.
            yield return 0;
        }
    }

    public void RequestBannerAd() 
    {
        // Remove the previous banner before creating its replacement.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        // Create a banner at the bottom of the screen.
        bannerView = new BannerView(BannerID, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    void OnDestroy()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

    public void RequestInterstitalAd()
    {
        Interstitial = new InterstitialAd(InterstitialID);

        AdRequest request = new AdRequest.Builder().Build();

        Interstitial.LoadAd(request);
    }

    public void ShowInterstitialAd()
    {
        // The interstitial is shown only once loading has finished; if it is not loaded yet, the
        // call does nothing.
        if(Interstitial.IsLoaded())
        {
            Interstitial.Show();
        }
    }
}
