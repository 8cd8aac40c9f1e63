/*
 * Routes the game's ad requests to the AdMob or Unity Ads component on the same game object,
 * chosen by myAdNetwork. It persists as a single instance across scenes and initializes the chosen
 * network in Start. It shows one interstitial per intervalInterstitial requests and passes
 * rewarded callbacks through.
 */
using UnityEngine;

public class AdvertiseManager : MonoBehaviour {

    public int intervalInterstitial = 3;

    public enum AdNetwork{admob, chartboost, unity};
    /// <summary>
    /// Only admob and unity have branches below; with chartboost, Start and every show call do
    /// nothing.
    /// </summary>
    AdNetwork myAdNetwork = AdNetwork.admob;

    /// <summary>
    /// Nothing in this class changes it, so GetTestMode returns false and the networks use their
    /// live IDs.
    /// </summary>
    bool isTesting = false;

    int cnt_interstitial = 0;

    private UnityEngine.Events.UnityAction callBackRewardedOK = null;
    private UnityEngine.Events.UnityAction callBackFailed = null;


    public static AdvertiseManager instance = null;
    

    void Awake(){
        // The first instance is kept across scenes; any later copy destroys its whole game object,
        // including its ad components.
        if (instance == null){
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else if (instance != this){
            Destroy(gameObject);
        }
    }

    void Update(){

        if (Input.GetKeyDown("i")) {
            GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowInterstitial();
        }
        if (Input.GetKeyDown("r")) {
            GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowRewardedAd(TestcallbackOK, TestCallbackFailed);
        }

    }

    public bool GetTestMode() {
        return isTesting;
    }


    private void TestcallbackOK() {
        Debug.Log("Rewarded Ad Finished!");
    }

    private void TestCallbackFailed() {
        Debug.Log("TestCallbackFailed");
    }

    // Use this for initialization
    public void Start(){
        Debug.Log("AdvertiseManager.Start()");
        if(myAdNetwork == AdNetwork.admob)
        {
            GetComponent<AdMobAds>().Init();
        }

        if (myAdNetwork == AdNetwork.unity)
        {
            GetComponent<UnityAds>().Init();
        }
    }

    public void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial()");
        // The counter cycles from 1 to intervalInterstitial, and an ad is shown only when it is 1.
        // With 3, calls 1, 4 and 7 show. The counter advances even when the ad isn't loaded.
        cnt_interstitial++;
        if(cnt_interstitial > intervalInterstitial)
        {
            cnt_interstitial = 1;
        }
        
        if (cnt_interstitial == 1){ 
            if (myAdNetwork == AdNetwork.admob) { GetComponent<AdMobAds>().ShowGoogleInterstitial(); }
            if (myAdNetwork == AdNetwork.unity) { GetComponent<UnityAds>().ShowInterstitialAd(); }
        }

        
    }

    public void ShowRewardedAd(UnityEngine.Events.UnityAction callbackOK, UnityEngine.Events.UnityAction callbackFailed)
    {
        callBackRewardedOK = callbackOK;
        callBackFailed = callbackFailed;

        // The AdMob path takes only the success callback; the failure callback reaches Unity Ads
        // alone.
        if (myAdNetwork == AdNetwork.admob) { GetComponent<AdMobAds>().ShowRewardedAd(callBackRewardedOK); }
        if (myAdNetwork == AdNetwork.unity) { GetComponent<UnityAds>().ShowRewardAd(callBackRewardedOK, callbackFailed); }

    }

}
