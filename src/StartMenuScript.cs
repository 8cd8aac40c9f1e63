/*
 * Menu buttons that toggle the info window, open the privacy policy in the current language, open
 * a games page and quit the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartMenuScript : MonoBehaviour {

    public GameObject winInfo;
	public GameObject buttonQuit;

    void Start () {
        winInfo.SetActive(false);
    }

    public void OnClickButtonWinInfo() {
        if (winInfo.activeSelf) { winInfo.SetActive(false); } else { winInfo.SetActive(true); };
    }

    public void OnClickButtonClose() {
        winInfo.SetActive(false);
    }

    public void OnClickDatenschutz (){
        // Reads the LocaManager on this same object: de opens the German policy, and any other
        // language opens the English one.
        if (GetComponent<LocaManager>().myLang == "de")
        {
            Application.OpenURL("https://www.iubenda.com/privacy-policy/PRIVACY_POLICY_ID_DE");
        }
        else
        {
            Application.OpenURL("https://www.iubenda.com/privacy-policy/PRIVACY_POLICY_ID_EN");
        }

    }

    public void OnClickButtonMoreGames(){        
        Application.OpenURL("http://www.moregames.example/live/more_games/android.html");
    }

    public void OnClickButtonExit() {
        Debug.Log("Application.Quit()");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

}
