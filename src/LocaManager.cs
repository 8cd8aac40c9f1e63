// Multi language Management
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocaManager : MonoBehaviour {

    /// <summary>
    /// Language code loaded from PlayerPrefs in Awake, defaulting to en. It selects the CSV column
    /// and the sprites.
    /// </summary>
    public String myLang = "en";

    // Use this for initialization
    void Awake() {

        myLang = PlayerPrefs.GetString("loca_selected", "en"); 
        Debug.Log("LocaManager");
        InitLoca(myLang);
        SetAllLocaTags();
        SetAllImages();

    }

    public void ClickFlagGerman() {
        PlayerPrefs.SetString("loca_selected", "de");
        PlayerPrefs.Save();
        myLang = "de";

        InitLoca(myLang);

        SetAllLocaTags();
        SetAllImages();

        // Only a flag click broadcasts, so scripts with a ChangeLanguage method are not notified
        // at Awake.
        BroadcastEventChangeLanguage();
    }

    public void ClickFlagEnglish() {

        PlayerPrefs.SetString("loca_selected", "en");
        PlayerPrefs.Save();
        myLang = "en";

        InitLoca(myLang);

        SetAllLocaTags();
        SetAllImages();

        BroadcastEventChangeLanguage();
    }

    private void BroadcastEventChangeLanguage() {
        CANVAS = GameObject.Find("Canvas");
        if (CANVAS != null) {
            // Reaches the Canvas and all its children; DontRequireReceiver avoids errors on
            // objects without a ChangeLanguage method.
            CANVAS.BroadcastMessage("ChangeLanguage", SendMessageOptions.DontRequireReceiver);
        }
    }

    private GameObject CANVAS;

    private Dictionary<string, string> dicLoca;

    private void InitLoca(string lang) {
        int col = 1;
        TextAsset txtAsset = Resources.Load("loca/loca_csv") as TextAsset;
        string[] txt_csv = txtAsset.text.Split("\n"[0]);

        string[] headLine = txt_csv[0].Split(";"[0]);
        // The column is the last header cell that contains lang as a substring, defaulting to 1.
        // With header key;de;en and lang en, col becomes 2.
        for (int i = 0; i < headLine.Length; i++) { if (headLine[i].IndexOf(lang) >= 0) { col = i; } }

        dicLoca = new Dictionary<string, string>();

        for (int i = 1; i < txt_csv.Length; i++) {
            // Skips lines that contain // anywhere or are shorter than three characters. Every
            // other row needs at least col+1 fields and a unique first field, otherwise the
            // indexing or Add throws.
            if (txt_csv[i].IndexOf("//") < 0 && txt_csv[i].Length >= 3) {
                headLine = txt_csv[i].Split(";"[0]);
                dicLoca.Add(headLine[0], headLine[col]);

            }
        }

    }

    private void SetAllImages() {

        // FindObjectsOfTypeAll also returns inactive objects, so hidden panels are localized
        // before they appear.
        LocaImage[] imgLoca = Resources.FindObjectsOfTypeAll<LocaImage>();
        foreach (LocaImage imageObj in imgLoca) {
            imageObj.SetImage(this.myLang);
        }

    }

    private void SetAllLocaTags() {
        LocaTag[] list = Resources.FindObjectsOfTypeAll<LocaTag>();
        foreach (LocaTag loca in list) {
            string txt = GetLoca(loca.loca_tag);
            loca.SetLocaString(txt);
        }
    }

    /// <summary>
    /// Scans the dictionary linearly. A missing key returns the key itself, so an untranslated tag
    /// shows its key text.
    /// </summary>
    public String GetLoca(String key) {

        foreach (KeyValuePair<string, string> entry in dicLoca) {
            if (entry.Key == key) {
                return entry.Value;
            }
        }

        return key;
    }



}
