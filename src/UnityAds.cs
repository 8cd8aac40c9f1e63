using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads wrapper; listener callbacks call the stored callbacks.
/// </summary>
public class UnityAds : MonoBehaviour, IUnityAdsListener{

    string gameIdIOS = "UNITY_ADS_GAME_ID_IOS";
    string gameIdAndroid = "UNITY_ADS_GAME_ID_ANDROID";

    string mySurfacingId = "rewardedVideo";

    private UnityEngine.Events.UnityAction CallbackOK;
    private UnityEngine.Events.UnityAction CallbackFailed;

    public void Init() {
        Debug.Log("Init UnityAds");
        Advertisement.AddListener(this);
        Advertisement.Initialize(Application.platform == RuntimePlatform.Android ? gameIdAndroid : gameIdIOS, GetComponent<AdvertiseManager>().GetTestMode());
    }

    public void ShowInterstitialAd() {
        Debug.Log("UnityAds.ShowInterstitialAd");
        // No placement given, so the default placement is used.
        if (Advertisement.IsReady()){
            Advertisement.Show();
        } else {
            Debug.Log("Interstitial ad not ready at the moment! Please try again later!");
        }
    }

    public void ShowRewardAd(UnityEngine.Events.UnityAction _callbackOK, UnityEngine.Events.UnityAction _callbackFailed) {
        CallbackOK = _callbackOK;
        CallbackFailed = _callbackFailed;

        // When not ready, neither callback runs, so the caller never hears back.
        if (Advertisement.IsReady(mySurfacingId)){
            Debug.Log("Rewarded Video Show OK!");
            Advertisement.Show(mySurfacingId);
        } else {
            Debug.Log("Rewarded video is not ready at the moment! Please try again later!");
        }
    }

    /// <summary>
    /// Runs for any placement, but only the rewarded one calls the callbacks; a null callback
    /// throws.
    /// </summary>
    public void OnUnityAdsDidFinish(string surfacingId, ShowResult showResult) {
        if (surfacingId != mySurfacingId) {
            return;
        }
        // Define conditional logic for each ad completion status:
        if (showResult == ShowResult.Finished) {
            // Reward the user for watching the ad to completion.
            CallbackOK();
        } else if (showResult == ShowResult.Skipped) {
            // Do not reward the user for skipping the ad.
        } else if (showResult == ShowResult.Failed) {
            Debug.LogWarning("The ad did not finish due to an error.");
            CallbackFailed();
        }
    }

    public void OnUnityAdsReady(string surfacingId) {
        if (surfacingId == mySurfacingId){
            // Optional actions to take when the Ad Unit or legacy Placement becomes ready (for example, enable the rewarded ads button)
        }
    }

    public void OnUnityAdsDidError(string message) {
        Debug.Log("Rewarded Ad Error: " + message);
    }

    public void OnUnityAdsDidStart(string surfacingId) {
        // Optional actions to take when the end-users triggers an ad.
    }

    // When the object that subscribes to ad events is destroyed, remove the listener:
    public void OnDestroy() {
        Advertisement.RemoveListener(this);
    }

}
