/*
 * Shop buttons that offer a rewarded ad and, when the reward arrives, grant gems or lives through
 * the InitScript on the Main Camera, then close the matching shop panel.
 */
using UnityEngine;

public class ButtonBuy : MonoBehaviour {

    public InitScriptName.InitScript initScript;
    public GameObject GemsShop;

	// Use this for initialization
	void Awake () {
        initScript = GameObject.Find("Main Camera").GetComponent<InitScriptName.InitScript>();
	}
	
	public void OnClickBuyGems() {
        GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowRewardedAd(RewardedGems, null);
    }

    private void RewardedGems() {
        initScript.AddGems(20);
        GemsShop.SetActive(false);
    }


    public void OnClickBuyLifes() {
        GameObject.Find("AD_MANAGER").GetComponent<AdvertiseManager>().ShowRewardedAd(RewardedLifes, null);
    }

    private void RewardedLifes() {
        initScript.AddLife(5);
        // Find sees only active objects, so an already closed shop is skipped by the null check.
        GameObject go = GameObject.Find("LiveShop");
        if(go != null)
        {
            go.SetActive(false);
        }
    }
}
