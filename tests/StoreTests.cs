/*
 * Covers the store and ad jobs: rewarded videos, purchases, restoring, the review switch and the
 * more-games list. Shop builds SaveBuy, ADS and the spinner in one build step. Serve starts a
 * local HTTP server for the switch config, and Switch points PJSwitch at it before adding a rate
 * button. Tests read their results from PlayerPrefs, component fields and UI state.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Issue 6's store and ad jobs: rewarded videos, purchases, restoring, the review switch, more games.
public class StoreTests
{
    public StoreTests()
    {
        GameWorld.Reset();
        PJSwitch.switchOpen = false;
        // Not cleared by GameWorld.Reset, so each test starts with the ad marked not ready.
        UnityAD.adReady = false;
    }

    // SaveBuy, the banner and the purchase spinner, as the menu scene holds them; returns the spinner.
    static GameObject Shop()
    {
        GameObject spinner = null;
        // Built together, so all three start in the same step; the spinner is returned so tests
        // can watch it hide.
        Host.Building(() =>
        {
            new GameObject("SaveBuy").AddComponent<SaveBuy>();
            new GameObject("ADS").AddComponent<ADS>();
            spinner = new GameObject("Rotate");
            spinner.AddComponent<DoRotate>();
        });
        Host.Step();
        return spinner;
    }

    static BannerView Banner(ADS ads)
    {
        // The banner is a private instance field, so reflection with NonPublic and Instance reads
        // it.
        return (BannerView)typeof(ADS).GetField("banner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
    }

    // Answers every GET on 127.0.0.1 (a free port) with body until disposed; address ends in "/".
    static HttpListener Serve(string body, out string address)
    {
        // Port 0 lets the system pick a free port; the probe is stopped so HttpListener can take
        // that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        address = "http://127.0.0.1:" + port + "/";
        HttpListener http = new HttpListener();
        http.Prefixes.Add(address);
        http.Start();
        Task.Run(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext c;
                // GetContext throws once the listener stops on dispose, which ends the task.
                try { c = http.GetContext(); } catch { return; }
                // Only a query containing gameid=7 gets body; any other request gets "{}".
                byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.Query.Contains("gameid=7") ? body : "{}");
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        });
        return http;
    }

    // PJSwitch fetching the config from a test server, then a rate button under UnityADSHowControl.
    static GameObject Switch(string config)
    {
        // The server is disposed right after the two frames, so the config has to be fetched
        // within them.
        using (Serve(config, out string address))
        {
            PJSwitch pj = new GameObject("PJSwitch").AddComponent<PJSwitch>();
            pj.configAddress = address + "getgameinfo.php?gameid=";
            pj.switchID = "7";
            pj.pjAddress = "review-page";
            Host.Step();
            Host.Step();
        }
        // Made after the switch settles, so UnityADSHowControl sees the final switchOpen on its
        // step.
        GameObject rate = GameWorld.Ui("Rate", null);
        rate.AddComponent<Button>();
        rate.AddComponent<UnityADSHowControl>();
        Host.Step();
        return rate;
    }

    [Fact]
    public void RewardedVideoAddsCoins()
    {
        Shop();
        GameObject count = GameWorld.Child("CountText", null);
        count.AddComponent<Text>();
        UIDO uido = count.AddComponent<UIDO>();
        new GameObject("UnityAD").AddComponent<UnityAD>();
        // Two seconds let UnityAD get ready before the video is watched.
        Host.Run(2);

        // One watch pays 5 coins, shows "X5", sets ADS timePass to 2 and records "WatchAD" among
        // the buys.
        uido.WatchUnityAD();
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("X5", count.GetComponent<Text>().text);
        Assert.Equal(2, ADS.instance.timePass);
        Assert.Contains("WatchAD", SaveBuy.instance.GetBuys());
    }

    [Fact]
    public void VideoButtonFollowsTheAdsReadiness()
    {
        GameObject video = GameWorld.Ui("Video", null);
        video.AddComponent<VideoButtonShow>();
        new GameObject("EachSecondsDo").AddComponent<EachSecondsDo>();
        Host.Run(1);
        // With no UnityAD present, the button stays hidden.
        Assert.False(video.activeSelf);

        new GameObject("UnityAD").AddComponent<UnityAD>();
        Host.Run(2);
        Assert.True(video.activeSelf);

        Object.Destroy(video);
        Host.Step();
        // The button's per-second check is dropped from DoSeconds75 once it is destroyed.
        Assert.Null(EachSecondsDo.DoSeconds75);
    }

    [Fact]
    public void PurchasesAreAnsweredUnpaidByDefault()
    {
        GameObject spinner = Shop();
        DoRotate.ShowRotate();
        Assert.True(spinner.activeSelf);

        // Without approval every purchase is answered unpaid: the spinner hides, no key is set and
        // the banner keeps showing.
        PurchaseProcess.BuyAD();
        PurchaseProcess.BuyLevelTips(1);
        PurchaseProcess.BuyGolds();
        Host.Step();
        Assert.False(spinner.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));
        Assert.Equal(0, PlayerPrefs.GetInt("TipsG1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
        Assert.True(Banner(ADS.instance).showing);
    }

    [Fact]
    public void ApprovedPurchasesAreGrantedAndKeptThroughClearData()
    {
        GameObject spinner = Shop();
        BannerView banner = Banner(ADS.instance);
        // From here on the purchase calls succeed.
        UnityPurchasing.approvePurchases = true;
        DoRotate.ShowRotate();

        PurchaseProcess.BuyAD();
        PurchaseProcess.BuyLevelTips(1);
        PurchaseProcess.BuyGolds();
        Host.Step();
        Assert.False(spinner.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));
        Assert.False(banner.showing);
        // Buying no-ads hides the banner and removes the ADS instance.
        Assert.True(ADS.instance == null);
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG1"));
        Assert.Equal(20, PlayerPrefs.GetInt("Counts"));

        // ClearData leaves the three bought values as they were.
        new GameObject("Options").AddComponent<UIDO>().ClearData();
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG1"));
        Assert.Equal(20, PlayerPrefs.GetInt("Counts"));

        new GameObject("ADS").AddComponent<ADS>();
        // With ADS stored, a new ADS object removes itself too.
        Host.Step();
        Assert.True(ADS.instance == null);
    }

    [Fact]
    public void RestoringHidesTheSpinnerAndHandsBackApprovedPurchases()
    {
        GameObject spinner = Shop();
        // With nothing bought, restoring only hides the spinner.
        PurchaseProcess.RestoreProducts();
        Assert.False(spinner.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ADS"));

        UnityPurchasing.approvePurchases = true;
        PurchaseProcess.BuyLevelTips(2);
        PlayerPrefs.DeleteAll();
        // After PlayerPrefs is wiped, restoring writes TipsG2 back.
        PurchaseProcess.RestoreProducts();
        Assert.False(spinner.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG2"));
    }

    [Fact]
    public void AdButtonFollowsTheStoreAtInitAndEachSceneLoad()
    {
        Host.RegisterScene(0, () =>
        {
            Transform things = GameWorld.Child("SomeThings", GameWorld.Child("Panel", new GameObject("Canvas").transform).transform).transform;
            GameWorld.Ui("ADS", things);
            GameWorld.Ui("ReBuy", things);
        });
        SceneManager.LoadScene(0);
        // Set before PurchaseManager.instance is read, so store init already knows no-ads was
        // bought; reading instance is what starts init.
        PlayerPrefs.SetInt("ADS", 6);
        _ = PurchaseManager.instance;
        Assert.Null(GameObject.Find("/Canvas/Panel/SomeThings/ADS"));
        Assert.NotNull(GameObject.Find("/Canvas/Panel/SomeThings/ReBuy"));

        // Loading the scene again removes the ADS button once more, while ReBuy stays.
        SceneManager.LoadScene(0);
        Assert.Null(GameObject.Find("/Canvas/Panel/SomeThings/ADS"));
    }

    [Fact]
    public void OpenReviewSwitchShowsTheRateButtonAndPaysFiveCoinsOnce()
    {
        GameObject rate = Switch("{\"state\":1,\"comment\":1}");
        Assert.True(PJSwitch.switchOpen);
        Assert.True(rate.GetComponent<Image>().raycastTarget);
        Assert.Equal(Color.white, rate.GetComponent<Image>().color);
        Assert.True(rate.GetComponent<Button>().enabled);

        // The second call pays nothing more, so Counts stays at 5.
        UIDO.ToPJ();
        UIDO.ToPJ();
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
    }

    [Fact]
    public void ClosedReviewSwitchHidesTheRateButtonAndPaysNothing()
    {
        // Starts open so the test shows the config with comment 0 turning it off.
        PJSwitch.switchOpen = true;
        GameObject rate = Switch("{\"state\":1,\"comment\":0}");
        Assert.False(PJSwitch.switchOpen);
        Assert.False(rate.GetComponent<Image>().raycastTarget);
        Assert.False(rate.GetComponent<Button>().enabled);

        UIDO.ToPJ();
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
    }

    [Theory]
    [InlineData("game-a\ngame-b\n", true)]
    [InlineData("", false)]
    [InlineData(null, false)]
    public void MenuOpensMoreGamesWhenTheListHasSome(string list, bool opens)
    {
        string file = Path.Combine(Path.GetTempPath(), "store-tests-more-games.txt");
        // Deleted first, so the null case runs with no file at all.
        File.Delete(file);
        if (list != null) File.WriteAllText(file, list);
        Host.Prefab("MoreGamePanel", "MoreGamePanel");
        Host.Building(() =>
        {
            Transform sm = GameWorld.Child("SM", GameWorld.Child("Panel", new GameObject("Canvas").transform).transform).transform;
            GameWorld.Ui("Play", sm).AddComponent<Button>();
            GameWorld.Ui("ADS", GameWorld.Child("StairR", sm).transform).AddComponent<Button>();
            new GameObject("Info").AddComponent<GetMoreGameInfo>().address = file;
            new GameObject("Menu").AddComponent<Menu>().SM = sm;
        });
        Host.Run(0.1f);
        Assert.Equal(opens, GameObject.Find("/Canvas/Panel/MoreGamePanel(Clone)") != null);
        // The list splits into one entry per line, without an empty entry for the trailing
        // newline.
        if (opens) Assert.Equal(new[] { "game-a", "game-b" }, GetMoreGameInfo.urls);
    }
}
