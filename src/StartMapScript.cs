/*
 * Requests an interstitial from the ad manager on scene start; the manager's counter decides
 * whether one shows.
 */
using UnityEngine;

public class StartMapScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowInterstitial();

    }
    

}
