/*
 * Asks the ad manager, found by its AD_MANAGER name, for an interstitial each time this scene
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGameScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowInterstitial();
    }
}
