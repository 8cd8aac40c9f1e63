/*
 * Swaps this object's Image sprite to match the language code sent by LocaManager; codes other
 * than de and en leave the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaImage : MonoBehaviour {

    public Sprite deImage;
    public Sprite enImage;

    public void SetImage(string lang) {
        Image img = GetComponent<Image>();
        switch (lang) {
            case "de": img.sprite = deImage; break;
            case "en": img.sprite = enImage; break;
        }

    }


}
