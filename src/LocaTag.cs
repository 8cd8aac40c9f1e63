/*
 * Holds one localization key and writes its translation into the Text on this object, keeping a
 * copy in debugValue for inspection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaTag : MonoBehaviour {

    public string loca_tag;
    public string debugValue;

    public void SetLocaString(string value) {
        debugValue = value;
        this.gameObject.GetComponent<Text>().text = value;
    }

}
