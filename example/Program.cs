// The start: plays the Unity player's part. It builds the Menu, Map and Game scenes in code, runs
// frames through the engine stand-in's player loop, and reads commands from standard input:
// scene NAME, key K, click OBJECT METHOD, wait SECONDS, show.
using System;
using System.Globalization;
using System.Linq;
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

    static void Main(string[] args) {
        // Both are set before the first Load, so the Menu scene starts with this identifier and
        // platform; Enum.Parse throws on a platform name that RuntimePlatform does not define.
        Application.identifier = args.Length > 0 ? args[0] : "de.zaltebex.puzzle";
        Application.platform = args.Length > 1 ? Enum.Parse<RuntimePlatform>(args[1]) : RuntimePlatform.LinuxPlayer;
        Load("Menu");
        string line;
        // hasQuit is checked before the next line is read, so a quit stops the loop without
        // waiting for more input; end of input also ends it.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
            // Repeated spaces give no empty words; a blank line gives an empty array, whose
            // FirstOrDefault is null.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string key = null;
            switch (word.FirstOrDefault()) {
                // Build is handed over as a callback; the frame at the end of this pass plays the
                // new scene's first frame.
                case "scene": Player.LoadScene(word[1], () => Build(word[1])); break;
                // The key is held for only the one frame below, then released.
                case "key": key = word[1]; break;
                case "click": Click(word[1], word[2]); break;
                case "wait":
                    // The loop starts at 1 because the frame below adds one more: "wait 2" runs 19
                    // frames here plus 1, so 20 frames of 0.1 s. Any wait under 0.2 runs only that
                    // last frame. The invariant culture makes "1.5" parse the same under every
                    // locale.
                    for (int i = 1; i < float.Parse(word[1], CultureInfo.InvariantCulture) * 10; i++) { Frame(null); }
                    break;
                case "show": Show(); break;
                case null: break;
                default: Console.WriteLine("commands: scene NAME, key K, click OBJECT METHOD, wait SECONDS, show"); break;
            }
            // Every command, even an unknown or empty one, advances exactly one frame.
            Frame(key);
        }
    }

    /// <summary>One frame of a tenth of a second, with a key pressed or none.</summary>
    public static void Frame(string key) {
        // Time moves before the player loop runs, so scripts in this frame see the new time.
        Time.time += 0.1f;
        Player.Frame(key);
    }

    /// <summary>Loads a scene and plays its first frame.</summary>
    public static void Load(string scene) {
        Player.LoadScene(scene, () => Build(scene));
        Frame(null);
    }

    static void Click(string objectName, string method) {
        GameObject target = GameObject.Find(objectName);
        if (target == null) {
            Console.WriteLine("no active object " + objectName);
        } else {
            target.SendMessage(method);
        }
    }

    static void Show() {
        // FindObjectsOfTypeAll also returns inactive objects, so only those active in the
        // hierarchy are listed.
        foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>().Where(o => o.activeInHierarchy)) {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Console.WriteLine("  " + go.name + (text != null ? " \"" + text.text + "\"" : "")
                + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
        }
    }

    static GameObject Child(GameObject parent, string name) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// The object is named after its key, so GameObject.Find(key) reaches the text.
    /// </summary>
    static void Tag(GameObject parent, string key) {
        GameObject go = Child(parent, key);
        go.AddComponent<Text>();
        go.AddComponent<LocaTag>().loca_tag = key;
    }

    /// <summary>The objects of a scene, as the scene file would hold them.</summary>
    static void Build(string scene) {
        // Every scene gets this camera; the Game scene also hangs InitScript on it, where the
        // tests look for it.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        if (scene == "Menu") {
            // Each Menu load builds another manager; the tests expect only the first one to remain
            // afterwards.
            GameObject ads = new GameObject("AD_MANAGER");
            ads.AddComponent<AdvertiseManager>();
            ads.AddComponent<AdMobAds>();
            ads.AddComponent<UnityAds>();

            RendafenAds house = new GameObject("RENDAFEN").AddComponent<RendafenAds>();
            house.Canvas = Child(house.gameObject, "RendafenCanvas");
            house.Canvas.AddComponent<Canvas>();
            house.panelBG = Child(house.Canvas, "panelBG");
            house.panelAd = Child(house.Canvas, "panelAd");
            house.imageAd = Child(house.panelAd, "imageAd").AddComponent<Image>();
            house.textCounter = Child(house.panelAd, "textCounter").AddComponent<Text>();
            house.btnClose = Child(house.panelAd, "btnClose");

            new GameObject("ScreenShot").AddComponent<ScreenShotAction>();

            GameObject canvas = new GameObject("Canvas");
            StartMenuScript menu = new GameObject("Menu").AddComponent<StartMenuScript>();
            // LocaManager shares the Menu object with StartMenuScript, so a message sent to "Menu"
            // reaches both.
            menu.gameObject.AddComponent<LocaManager>();
            menu.winInfo = Child(canvas, "winInfo");
            menu.buttonQuit = Child(canvas, "buttonQuit");
            Tag(canvas, "menu_play");
            Tag(canvas, "menu_privacy");
            Tag(canvas, "menu_more_games");
            // This key sits under winInfo, so it is shown and hidden with that window.
            Tag(menu.winInfo, "menu_info");
            GameObject flag = Child(canvas, "flag");
            flag.AddComponent<Image>();
            LocaImage flagImage = flag.AddComponent<LocaImage>();
            // The sprites carry names so that "show" and the tests can tell the flags apart.
            flagImage.deImage = new Sprite { name = "flag_de" };
            flagImage.enImage = new Sprite { name = "flag_en" };
        }
        if (scene == "Map") {
            new GameObject("Map").AddComponent<StartMapScript>();
        }
        if (scene == "Game") {
            camera.AddComponent<InitScript>();
            new GameObject("Game").AddComponent<StartGameScript>();
            ButtonBuy shop = new GameObject("Shop").AddComponent<ButtonBuy>();
            shop.GemsShop = Child(shop.gameObject, "GemsShop");
            Child(shop.gameObject, "LiveShop");
        }
    }
}
