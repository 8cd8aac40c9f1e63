/*
 * Asset type holding one ID string each for Android and iOS.
 */
using UnityEngine;

public class UnityAdsID : ScriptableObject {

    public string androidID;
    public string iOSID;
}
