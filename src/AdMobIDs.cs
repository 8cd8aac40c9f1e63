/*
 * Maps the running app's bundle identifier, read from Application.identifier, to that app's AdMob
 * unit ID for each ad format. Each getter compares the identifier against a fixed set of apps in
 * separate if statements. The identifiers are distinct, so at most one assignment runs, and an
 * unmatched identifier returns the initial empty value. The banner getter lists four apps while
 * the interstitial and rewarded getters list five, so the fifth app gets only the empty default
 * for banners. AdMobAds calls these getters whenever test mode is off.
 */
using UnityEngine;

public class AdMobIDs : MonoBehaviour{

    /// <summary>
    /// Called by RequestGoogleBanner for each new banner.
    /// </summary>
    public static string GetBannerID() {
        string retVal = "";
        string bundleIdentifier = Application.identifier;

        if (bundleIdentifier == "de.zaltebex.puzzletiere") { retVal = "ADMOB_BANNER_ID_PUZZLETIERE"; }
        if (bundleIdentifier == "de.zaltebex.puzzle") { retVal = "ADMOB_BANNER_ID_PUZZLE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlehorse") { retVal = "ADMOB_BANNER_ID_PUZZLEHORSE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlezoo") { retVal = "ADMOB_BANNER_ID_PUZZLEZOO"; }

        Debug.Log("GetBannerID: " + retVal);
        return retVal;
    }

    public static string GetInterstitialID() {
        string retVal = "";
        string bundleIdentifier = Application.identifier;

        if (bundleIdentifier == "de.zaltebex.puzzletiere") { retVal = "ADMOB_INTERSTITIAL_ID_PUZZLETIERE"; }
        if (bundleIdentifier == "de.zaltebex.puzzle") { retVal = "ADMOB_INTERSTITIAL_ID_PUZZLE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlehorse") { retVal = "ADMOB_INTERSTITIAL_ID_PUZZLEHORSE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlezoo") { retVal = "ADMOB_INTERSTITIAL_ID_PUZZLEZOO"; }
        if (bundleIdentifier == "de.zaltebex.bubble") { retVal = "ADMOB_INTERSTITIAL_ID_BUBBLE"; }

        Debug.Log("GetInterstitialID: " + retVal);
        return retVal;
    }

    public static string GetRewardedID() {
        string retVal = "";
        string bundleIdentifier = Application.identifier;

        if (bundleIdentifier == "de.zaltebex.puzzletiere") { retVal = "ADMOB_REWARDED_ID_PUZZLETIERE"; }
        if (bundleIdentifier == "de.zaltebex.puzzle") { retVal = "ADMOB_REWARDED_ID_PUZZLE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlehorse") { retVal = "ADMOB_REWARDED_ID_PUZZLEHORSE"; }
        if (bundleIdentifier == "de.zaltebex.puzzlezoo") { retVal = "ADMOB_REWARDED_ID_PUZZLEZOO"; }
        if (bundleIdentifier == "de.zaltebex.bubble") { retVal = "ADMOB_REWARDED_ID_BUBBLE"; }

        Debug.Log("GetRewardedID: "+ retVal);
        return retVal;
    }


}
