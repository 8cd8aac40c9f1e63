/*
 * Persistent single instance that can save numbered screenshots while running in the macOS editor.
 */
using System.IO;
using UnityEngine;

public class ScreenShotAction : MonoBehaviour {

    public static ScreenShotAction instance = null;

	void Awake(){
		if (instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);	
		}else if (instance != this){
			Destroy(gameObject);	
		}
	}

    void Start(){
    }

    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Probes save/screen0001.png, save/screen0002.png and so on, treating the first path that
    /// cannot be opened as free. Any exception, such as a missing save folder, ends the search and
    /// that name is used.
    /// </summary>
    void MakeScreenShot()
    {
        if(Application.platform != RuntimePlatform.OSXEditor)
        {
            return;
        }

        string fn = "";
        int i = 1;
        bool ok = false;
        while(!ok)
        {
            string s = i.ToString("d4");
            fn = "save/screen"+s+".png";
            try
            {
                if (!ok)
                {
                    StreamReader sr = new StreamReader(fn);
                    sr.Close();
                    i++;
                }
            }
            catch(System.Exception)
            {
                    ok = true;
            }

        }

        Debug.Log("Make Screenshot() "+fn);
        ScreenCapture.CaptureScreenshot(fn);
    }



}
