/*
 * Wraps the Google Mobile Ads interstitial, banner and rewarded formats for the game's ad manager.
 * Init starts the SDK, and its completion callback loads one interstitial and one rewarded ad on
 * the main thread. Each of these two is replaced by a new load after it closes, so normally one of
 * each is kept ready. The banner is loaded only when RequestGoogleBanner is called and stays
 * hidden until BannerShow. Every request reads the test flag from the AdvertiseManager on the same
 * game object, then picks either the per-platform test IDs below or the IDs from AdMobIDs.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine.UI;

public class AdMobAds : MonoBehaviour {

    private InterstitialAd interstitial;
    private BannerView banner;
    private RewardedAd rewardedAd;

    /// <summary>
    /// Test ad unit IDs, one per format and platform. Any platform other than iPhone, the editor
    /// included, gets the Android one.
    /// </summary>
    private string and_banner_test = "ca-app-pub-3940256099942544/6300978111";
    private string ios_banner_test = "ca-app-pub-3940256099942544/2934735716";

    private string and_rewarded_test = "ca-app-pub-3940256099942544/5224354917";
    private string ios_rewarded_test = "ca-app-pub-3940256099942544/1712485313";

    private string and_interstitial_test = "ca-app-pub-3940256099942544/1033173712";
    private string ios_interstitial_test = "ca-app-pub-3940256099942544/4411468910";

    /// <summary>
    /// Game callback stored by ShowRewardedAd and run from HandleUserEarnedReward.
    /// </summary>
    private UnityEngine.Events.UnityAction callBackRewardedOK;
    /// <summary>
    /// Becomes true only inside the completion callback, so a second Init before that callback
    /// arrives calls Initialize again.
    /// </summary>
    private bool InitOK = false; 


    public void Init() {
        if (!InitOK) {
            MobileAds.Initialize(HandleInitCompleteAction);
        }
    }

    private void HandleInitCompleteAction(InitializationStatus initstatus) {
        InitOK = true;
        Debug.Log("*** AdMob HandleInit: "+ initstatus.ToString());
        // Callbacks from GoogleMobileAds are not guaranteed to be called on
        // main thread.
        // MobileAdsEventExecutor schedules these calls on
        // the next Update() loop.
        MobileAdsEventExecutor.ExecuteInUpdate(() => {
            Debug.Log("*** Admob: Initialization complete");
            RequestGoogleInterstitial();
            RequestRewardedVideo();
        });
    }

    /// <summary>
    /// Replaces the interstitial field with a new ad on every call. It needs an AdvertiseManager on
    /// this game object for the test-mode check.
    /// </summary>
    public void RequestGoogleInterstitial() {
        Debug.Log("*** ADMOB: RequestGoogleInterstitial");
        if (GetComponent<AdvertiseManager>().GetTestMode()) {
            interstitial = new InterstitialAd(Application.platform == RuntimePlatform.IPhonePlayer ? ios_interstitial_test : and_interstitial_test);
        } else {
            interstitial = new InterstitialAd(AdMobIDs.GetInterstitialID());
        }

        Debug.Log("*** ADMOB: Request Ad Interstitial!");
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
        interstitial.OnAdFailedToLoad += InterstitialFailedLoad;
        interstitial.OnAdLoaded += InterstitialLoaded;
        interstitial.OnAdClosed += InterstitialClosed;
    }

    void InterstitialFailedLoad(object sender, EventArgs args) {
        Debug.Log("*** ADMOB: InterstitialFailedLoad received: ");
    }

    void InterstitialLoaded(object sender, EventArgs args) {
        Debug.Log("*** ADMOB: Interstitial HandleAdLoaded event received");
    }

    void InterstitialClosed(object sender, EventArgs args) {
        Debug.Log("*** ADMOB: Interstitial AdClosed");
        // Each interstitial can be shown only once, so it is destroyed on close and a fresh one is
        // loaded in the next Update() loop, on the main thread.
        MobileAdsEventExecutor.ExecuteInUpdate(() => {
            interstitial.Destroy();
            RequestGoogleInterstitial();
        });
    }

    public void ShowGoogleInterstitial() {
        Debug.Log("*** ADMOB: ShowGoogleInterstitial() ");
        // When no ad is loaded yet the call does nothing; the show is dropped, not queued.
        if (interstitial != null && interstitial.IsLoaded()) {
            Debug.Log("*** ADMOB: ShowGoogleInterstitial() isLoaded - Show()");
            interstitial.Show();
        }     
    }

    /// <summary>
    /// Destroys the current interstitial without loading a replacement; only
    /// RequestGoogleInterstitial makes a new one.
    /// </summary>
    public void CloseGoogleInterstitial() {
        interstitial.Destroy();
    }

    /// <summary>
    /// Each call builds a new bottom-anchored standard banner and replaces the reference to the
    /// previous one.
    /// </summary>
    public void RequestGoogleBanner() {

        Debug.Log("RequestGoogleBanner");

        if (GetComponent<AdvertiseManager>().GetTestMode()) {
            banner = new BannerView(Application.platform == RuntimePlatform.IPhonePlayer ? ios_banner_test : and_banner_test, AdSize.Banner, AdPosition.Bottom);
        } else {
            banner = new BannerView(AdMobIDs.GetBannerID(), AdSize.Banner, AdPosition.Bottom);
        }

        Debug.Log("Request Ad!");
        AdRequest request = new AdRequest.Builder().Build();

        banner.LoadAd(request);
        // The banner is hidden here and again in BannerLoaded. A loaded banner therefore appears
        // only after BannerShow, and if BannerShow runs before the load completes, BannerLoaded
        // hides it again.
        banner.Hide();

        banner.OnAdLoaded += BannerLoaded;


    }

    void BannerLoaded(object sender, EventArgs args) {
        Debug.Log("BannerLoaded event received " + banner.GetHeightInPixels());
        banner.Hide();
    }

    public void BannerShow() {
        // Null before the first RequestGoogleBanner, in which case showing and hiding do nothing.
        if (banner != null) {
            banner.Show();
            Debug.Log("banner Height: " + banner.GetHeightInPixels());
        }
    }

    public void BannerHide() {
        if (banner != null) {
            banner.Hide();
        }
    }



    /// <summary>
    /// Creates a fresh rewarded ad on every call and hooks its handlers before loading. It runs
    /// after init and again after each close.
    /// </summary>
    private void RequestRewardedVideo() {
        Debug.Log("*** Admob: RequestRewardedVideo()");
        if (GetComponent<AdvertiseManager>().GetTestMode()) {
            rewardedAd = new RewardedAd(Application.platform == RuntimePlatform.IPhonePlayer ? ios_rewarded_test : and_rewarded_test);
        } else {
            rewardedAd = new RewardedAd(AdMobIDs.GetRewardedID());
        }

        rewardedAd.OnAdLoaded += RewardedAdLoaded;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.OnAdClosed += RewardedAdClosed;
        rewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request);
    }

    private void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args) {
        Debug.Log("*** AdMob Rewarded failed: " +args.Message);
    }

    void RewardedAdLoaded(object sender, EventArgs args) {
        Debug.Log("*** Admob: RewardedAdLoaded event received");
    }

    void HandleUserEarnedReward(object sender, Reward args) {
        Debug.Log("*** Admob: HandleUserEarnedReward event received");
        // Runs the game's callback on the main thread; it throws there if ShowRewardedAd was never
        // called, because the callback is then null.
        MobileAdsEventExecutor.ExecuteInUpdate(() => {
            callBackRewardedOK();
        });
    }

    void RewardedAdClosed(object sender, EventArgs args) {
        // Reloads after every close, whether or not the reward was earned, on the main thread.
        MobileAdsEventExecutor.ExecuteInUpdate(() => {
            RequestRewardedVideo();
        });
    }

    /// <summary>
    /// Lets callers check readiness first, since ShowRewardedAd gives no signal when no ad is
    /// loaded.
    /// </summary>
    public bool HasRewardedLoaded() {
        bool hasRewarded = false;

        if (rewardedAd != null && rewardedAd.IsLoaded()) {
            hasRewarded = true;
        }

        return hasRewarded;
    }

    /// <summary>
    /// Stores the callback even when no ad is loaded. In that case nothing is shown, the callback
    /// never runs and no failure is reported.
    /// </summary>
    public void ShowRewardedAd(UnityEngine.Events.UnityAction callbackOK) {
        callBackRewardedOK = callbackOK;
        if (rewardedAd != null && rewardedAd.IsLoaded()) {
            rewardedAd.Show();
        } 
    }

}
