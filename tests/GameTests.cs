using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using InitScriptName;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs through the example's scenes and the stand-in's player loop; each test starts from a
/// fresh engine state and reads what a player would see from standard output.
/// </summary>
public class GameTests {

    readonly StringWriter output = new StringWriter();

    public GameTests() {
        // xUnit builds a new instance for every test, so each test starts here from a reset
        // engine. Tests run one at a time because this state and the console writer are static.
        Restart();
        // A fresh prefs file per test keeps a saved language from reaching the next test.
        PlayerPrefs.path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "prefs.txt");
        Application.identifier = "de.zaltebex.puzzle";
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(output);
    }

    static void Restart() {
        Player.Reset();
        // The static singletons are cleared as well, so the first Menu load of a test starts
        // without an instance.
        AdvertiseManager.instance = null;
        ScreenShotAction.instance = null;
    }

    int Count(string text) {
        // Splitting on the text gives one piece more than its non-overlapping occurrences: "a x b
        // x" split on "x" gives 3 pieces, so 2.
        return output.ToString().Split(text).Length - 1;
    }

    static string Text(string name) {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public class LanguageListener : MonoBehaviour {
        public int calls;
        /// <summary>
        /// Private is enough, since the method is reached through a message and not called
        /// directly.
        /// </summary>
        void ChangeLanguage() { calls++; }
    }

    [Fact]
    public void MenuKeepsOneAdManagerThatInitialisesAdMobOnce() {
        Example.Load("Menu");
        AdvertiseManager first = AdvertiseManager.instance;
        Example.Load("Menu");
        Assert.Same(first, Resources.FindObjectsOfTypeAll<AdvertiseManager>().Single());
        Assert.Equal(1, Count("AdMob HandleInit"));
        Assert.Contains("GetInterstitialID: ADMOB_INTERSTITIAL_ID_PUZZLE", output.ToString());
        Assert.True(first.GetComponent<AdMobAds>().HasRewardedLoaded());
    }

    [Fact]
    public void InterstitialShowsAtSceneStartsOneAndFourAndReloads() {
        Example.Load("Menu");
        // After Menu and three more loads only one interstitial has shown; the fifth load brings
        // the second.
        foreach (string scene in new[] { "Map", "Game", "Map" }) { Example.Load(scene); }
        Assert.Equal(1, Count("[AdMob] interstitial ADMOB_INTERSTITIAL_ID_PUZZLE shown"));
        Example.Load("Game");
        Assert.Equal(2, Count("[AdMob] interstitial ADMOB_INTERSTITIAL_ID_PUZZLE shown"));
        // Three requests for the unit: one at the start and one after each show.
        Assert.Equal(3, Count("GetInterstitialID: ADMOB_INTERSTITIAL_ID_PUZZLE"));
    }

    [Fact]
    public void InterstitialIntervalOfZeroShowsEveryCall() {
        Example.Load("Menu");
        AdvertiseManager.instance.intervalInterstitial = 0;
        for (int i = 0; i < 3; i++) {
            AdvertiseManager.instance.ShowInterstitial();
            Player.Frame();
        }
        Assert.Equal(3, Count("[AdMob] interstitial"));
    }

    [Fact]
    public void RewardedKeyCallsBackAndLoadsTheNextAd() {
        Example.Load("Menu");
        Example.Frame("r");
        Assert.Equal(1, Count("Rewarded Ad Finished!"));
        Assert.True(AdvertiseManager.instance.GetComponent<AdMobAds>().HasRewardedLoaded());
    }

    [Fact]
    public void AdUnitsFollowTheBundleIdentifier() {
        Assert.Equal("ADMOB_BANNER_ID_PUZZLE", AdMobIDs.GetBannerID());
        Application.identifier = "de.zaltebex.bubble";
        // This bundle has no banner unit, so the ID is empty, while its rewarded unit exists.
        Assert.Equal("", AdMobIDs.GetBannerID());
        Assert.Equal("ADMOB_REWARDED_ID_BUBBLE", AdMobIDs.GetRewardedID());
    }

    [Fact]
    public void UnknownAppShowsNoAdAndThrowsNothing() {
        Application.identifier = "com.example.other";
        Example.Load("Menu");
        Example.Load("Map");
        Example.Frame("r");
        AdvertiseManager.instance.GetComponent<AdMobAds>().RequestGoogleBanner();
        AdvertiseManager.instance.GetComponent<AdMobAds>().BannerShow();
        Assert.Equal(0, Count("[AdMob]"));
        Assert.Equal(0, Count("Rewarded Ad Finished!"));
    }

    [Fact]
    public void BannerLoadsHiddenAndFollowsShowAndHide() {
        Example.Load("Menu");
        GameObject ads = GameObject.Find("AD_MANAGER");
        ads.SendMessage("RequestGoogleBanner");
        Assert.Equal(0, Count("banner ADMOB_BANNER_ID_PUZZLE shown"));
        ads.SendMessage("BannerShow");
        Assert.Equal(1, Count("banner ADMOB_BANNER_ID_PUZZLE shown at Bottom"));
        ads.SendMessage("BannerHide");
        Assert.EndsWith("banner ADMOB_BANNER_ID_PUZZLE hidden", output.ToString().Trim());
    }

    [Fact]
    public void UnityAdsCallsBackByResultForTheRewardedPlacementOnly() {
        Example.Load("Menu");
        UnityAds unityAds = AdvertiseManager.instance.GetComponent<UnityAds>();
        int ok = 0, failed = 0;
        unityAds.ShowRewardAd(() => ok++, () => failed++);
        // Before Init the rewarded video is not ready, and this is reported as output rather than
        // thrown.
        Assert.Equal(1, Count("Rewarded video is not ready"));
        Application.platform = RuntimePlatform.Android;
        unityAds.Init();
        Assert.Contains("initialised for game UNITY_ADS_GAME_ID_ANDROID", output.ToString());
        unityAds.ShowRewardAd(() => ok++, () => failed++);
        unityAds.ShowInterstitialAd();
        unityAds.OnUnityAdsDidFinish("rewardedVideo", ShowResult.Skipped);
        unityAds.OnUnityAdsDidFinish("rewardedVideo", ShowResult.Failed);
        Assert.Equal(1, Count("[Unity Ads] video shown"));
        // Four results reach the script: two from the stub's shows, then Skipped and Failed, and
        // only one success and one failure are counted.
        Assert.Equal((1, 1), (ok, failed));
    }

    [Fact]
    public void HouseAdCountsDownInRoundedSecondsAndRewardsOnce() {
        Example.Load("Menu");
        RendafenAds house = GameObject.Find("RENDAFEN").GetComponent<RendafenAds>();
        Time.time = 10;
        house.ShowInterstitial();
        // At 12.4 s, 2.4 s after the show, the rounded counter reads 1 s; by 12.6 s the ad has
        // closed.
        Time.time = 12.4f;
        Player.Frame();
        Assert.Equal("1 s", house.textCounter.text);
        Assert.True(house.Canvas.activeSelf);
        Time.time = 12.6f;
        Player.Frame();
        Assert.False(house.Canvas.activeSelf);

        int rewards = 0;
        house.ShowRewarded(() => rewards++);
        Time.time = 20;
        Player.Frame();
        // A second frame past the end must not pay the reward again.
        Player.Frame();
        Assert.Equal(1, rewards);
        Assert.False(house.Canvas.activeSelf);

        house.ShowInterstitial();
        house.OnButtonClose();
        Assert.False(house.Canvas.activeSelf);
        Example.Load("Game");
        // The house ad outlives the scene change and its canvas takes the new scene's camera.
        Assert.Same(GameObject.Find("Main Camera").GetComponent<Camera>(), house.Canvas.GetComponent<Canvas>().worldCamera);
    }

    [Fact]
    public void ShopGivesGemsAndLivesAfterTheRewardedAd() {
        Example.Load("Menu");
        Example.Load("Game");
        GameObject shop = GameObject.Find("Shop");
        foreach (string buy in new[] { "OnClickBuyGems", "OnClickBuyGems", "OnClickBuyLifes" }) {
            shop.SendMessage(buy);
            Player.Frame();
        }
        InitScript init = GameObject.Find("Main Camera").GetComponent<InitScript>();
        // Two gem buys give 40 gems; each shop panel is closed afterwards, and Find does not see
        // inactive objects.
        Assert.Equal((40, 5), (init.gems, init.lives));
        Assert.Null(GameObject.Find("GemsShop"));
        Assert.Null(GameObject.Find("LiveShop"));
    }

    [Fact]
    public void LanguageSwitchFillsTextsAndImagesAndSurvivesARestart() {
        Example.Load("Menu");
        Assert.Equal("Play", Text("menu_play"));
        // A key without a translation is shown as the key itself.
        Assert.Equal("menu_more_games", Text("menu_more_games"));
        LanguageListener listener = GameObject.Find("Canvas").AddComponent<LanguageListener>();
        GameObject.Find("Menu").SendMessage("ClickFlagGerman");
        Assert.Equal("Spielen", Text("menu_play"));
        Assert.Equal("flag_de", GameObject.Find("flag").GetComponent<Image>().sprite.name);
        Assert.Equal(1, listener.calls);

        // Restart keeps the prefs path, so the German choice is read back like a real restart of
        // the player.
        Restart();
        Example.Load("Menu");
        Assert.Equal("Spielen", Text("menu_play"));
    }

    [Fact]
    public void LocaCsvPicksTheLanguageColumnAndSkipsCommentsAndShortLines() {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "loca", "loca_csv.txt");
        string original = File.ReadAllText(file);
        try {
            // The first language column is the default. The comment line and the line with too few
            // fields are skipped.
            File.WriteAllText(file, "KEY;fr;de\n// comment\nab\nhello;bonjour;hallo\n");
            Example.Load("Menu");
            LocaManager loca = GameObject.Find("Menu").GetComponent<LocaManager>();
            Assert.Equal("bonjour", loca.GetLoca("hello"));
            loca.ClickFlagGerman();
            Assert.Equal("hallo", loca.GetLoca("hello"));
            Assert.Equal("missing", loca.GetLoca("missing"));
        } finally {
            // The file lies in the shared build output, so it is restored even when an assertion
            // fails.
            File.WriteAllText(file, original);
        }
    }

    [Fact]
    public void StartMenuInfoWindowPrivacyMoreGamesAndExit() {
        Example.Load("Menu");
        GameObject menu = GameObject.Find("Menu");
        Assert.Null(GameObject.Find("winInfo"));
        menu.SendMessage("OnClickButtonWinInfo");
        Assert.NotNull(GameObject.Find("winInfo"));
        menu.SendMessage("OnClickButtonWinInfo");
        Assert.Null(GameObject.Find("winInfo"));
        menu.SendMessage("OnClickButtonWinInfo");
        menu.SendMessage("OnClickButtonClose");
        Assert.Null(GameObject.Find("winInfo"));
        menu.SendMessage("OnClickDatenschutz");
        menu.SendMessage("ClickFlagGerman");
        menu.SendMessage("OnClickDatenschutz");
        menu.SendMessage("OnClickButtonMoreGames");
        Assert.Contains("PRIVACY_POLICY_ID_EN\nOpenURL https://www.iubenda.com/privacy-policy/PRIVACY_POLICY_ID_DE\nOpenURL http://www.moregames.example/",
            output.ToString().Replace("\r", ""));
        menu.SendMessage("OnClickButtonExit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ScreenshotTakesTheNextFreeNumberOnlyInTheMacEditor() {
        string cwd = Environment.CurrentDirectory;
        // Screenshots go into a relative "save" folder, so each run gets its own working
        // directory.
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try {
            Example.Load("Menu");
            Example.Load("Menu");
            GameObject shot = GameObject.Find("ScreenShot");
            Assert.Same(ScreenShotAction.instance, Resources.FindObjectsOfTypeAll<ScreenShotAction>().Single());
            shot.SendMessage("MakeScreenShot");
            Assert.False(Directory.Exists("save"));
            Application.platform = RuntimePlatform.OSXEditor;
            shot.SendMessage("MakeScreenShot");
            shot.SendMessage("MakeScreenShot");
            // Numbering starts at 0001 and takes the next free number.
            Assert.Equal(new[] { "screen0001.png", "screen0002.png" }, Directory.GetFiles("save").Select(Path.GetFileName).Order());
        } finally {
            Environment.CurrentDirectory = cwd;
        }
    }

    [Fact]
    public void MapHeaderReadsTheTmxAttributes() {
        string tmx = "<map version=\"1.0\" orientation=\"orthogonal\" width=\"12\" height=\"9\" tilewidth=\"64\" tileheight=\"32\"><layer name=\"ground\"/></map>";
        // The attributes are read as strings, with no number parsing.
        map header = (map)new XmlSerializer(typeof(map)).Deserialize(new StringReader(tmx));
        Assert.Equal(("1.0", "orthogonal", "12", "9", "64", "32"),
            (header.version, header.orientation, header.width, header.height, header.tilewidth, header.tileheight));
    }
}
