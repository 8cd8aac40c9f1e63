/*
 * Shows an in-game ad panel with a countdown: interstitials close after three seconds, and
 * rewarded views run the stored callback after five. The show methods set a deadline and activate
 * the canvas, while Update polls both deadlines each frame and writes the seconds left into
 * textCounter. The object persists across scenes and points the canvas at each new scene's camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class RendafenAds : MonoBehaviour {
    public GameObject Canvas;
    public GameObject panelBG;
    public GameObject panelAd;
    public Image imageAd;
    public Text textCounter;
    public GameObject btnClose;

    private bool activeInterstitial = false;
    private float timerInterstitial;

    private bool activeRewarded = false;
    private float timerRewarded;

    private UnityEngine.Events.UnityAction myCallbackOK;

    void Awake(){
        Canvas.SetActive(false);
        // Given a component, DontDestroyOnLoad keeps its whole game object, with the canvas under
        // it, across scene loads.
        DontDestroyOnLoad(this);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    // Update is called once per frame
    void Update(){
        UpdateInterstitial();
        UpdateRewarded();
    }

    void UpdateInterstitial()
    {
        if (!activeInterstitial)
        {
            return;
        }

        // The remaining time is rounded, so the panel closes once under half a second is left;
        // with 2.6 s left the counter shows 3 s.
        float time = Mathf.Round(timerInterstitial - Time.time);
        textCounter.text = string.Format("{00} s", time);
        if (time <= 0)
        {
            activeInterstitial = false;
            Canvas.SetActive(false);
        }
    }

    public static void Init(){
        Debug.Log("AdvertiseRendafen Init()");
    }

    public void ShowInterstitial()
    {
        timerInterstitial = Time.time + 3.0f;
        activeInterstitial = true;
        btnClose.SetActive(false);
        Canvas.SetActive(true);
    }

    public void ShowRewarded(UnityEngine.Events.UnityAction callBackOK)
    {
        myCallbackOK = callBackOK;
        Debug.Log("ShowRewarded!");
        timerRewarded = Time.time + 5.0f;
        activeRewarded = true;
        btnClose.SetActive(false);
        Canvas.SetActive(true);
    }

    void UpdateRewarded()
    {
        if(!activeRewarded)
        {
            return;
        }

        float time = Mathf.Round(timerRewarded - Time.time);
        textCounter.text = string.Format("{00} s", time);
        if (time <= 0)
        {
            activeRewarded = false;
            // The reward callback runs when the countdown ends, so the callback stored by
            // ShowRewarded must not be null.
            RewardedFinishedOK();
            Canvas.SetActive(false);
        }
    }

    void RewardedFinishedOK()
    {
        myCallbackOK.Invoke();
    }


    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Load Scene");
        GameObject cam = GameObject.Find("Main Camera");
        if(cam != null)
        {
            // After a load the previous scene's camera is gone, so the canvas is pointed at the
            // new Main Camera when one exists.
            this.Canvas.GetComponent<Canvas>().worldCamera = cam.GetComponent<Camera>();
        }
    }

    public void OnButtonClose()
    {
        // Only hides the canvas. The active flags stay set, so a running rewarded countdown still
        // finishes and runs the callback.
        Canvas.SetActive(false);
    }

}
