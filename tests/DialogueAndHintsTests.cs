/*
 * Runs the game's dialogue, hint, shop, ending, vortex and volume components inside a built scene
 * and checks what appears on screen. Each test assembles its objects with the GameWorld and Host
 * helpers and registers any prefabs the code loads. It then drives the scene with Host.Click,
 * Host.Step and Host.Run and asserts on objects found under /Canvas/Panel, on texts and on
 * PlayerPrefs. Scene and Hints build the setups that several tests share, Make creates nested
 * child paths, and Find, Shop, Line and Shown read the results back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Issue 6's dialogue, hint viewer and shop, earn-coins panel, ending, vortex and volume jobs.
public class DialogueAndHintsTests
{
    /// <summary>
    /// Path to the hint viewer's objects, for use with Find, which adds the /Canvas/Panel/ prefix.
    /// </summary>
    const string Viewer = "TipsRoot/TipsPanel/";
    /// <summary>
    /// Path to the loaded X1 room, whose children the first two tests look up.
    /// </summary>
    const string Room = "Mains/X1/";

    public DialogueAndHintsTests()
    {
        // xunit makes a new instance for each test, so this reset runs before every one. The
        // language and PJSwitch.switchOpen are static, so they are set again here as well.
        GameWorld.Reset();
        Language.sl = SystemLanguage.English;
        PJSwitch.switchOpen = false;
    }

    // The game scene with Tips.xml read by ReadXml, and the DialogueMask prefab with speakers "0" and "1".
    static void Scene()
    {
        GameWorld.Game();
        new GameObject("Xml").AddComponent<ReadXml>();
        Host.Run(0.1f);
        GameObject mask = Host.Prefab("DialogueMask", "DialogueMask");
        mask.AddComponent<Image>();
        mask.AddComponent<DialogueControl>();
        // Speakers 0 and 1 each get a Text and start hidden. GameObject.Find does not see a hidden
        // speaker, and the first test relies on that to tell which speaker is talking.
        for (int i = 0; i < 2; i++)
        {
            GameWorld.Child(i.ToString(), mask.transform).AddComponent<Text>();
            mask.transform.Find(i.ToString()).gameObject.SetActive(false);
        }
    }

    static T Talk<T>(Transform room, string name, params string[] lines) where T : MonoBehaviour
    {
        // dynamic lets one helper set these same-named fields on either dialogue component. With
        // order {0, 1}, lines d1 and d2 go to speakers 0 and 1, as the first test asserts. An
        // empty usingNames means no held tool is needed.
        dynamic d = GameWorld.Ui(name, room).AddComponent<T>();
        d.dialogueIndexes = new List<string>(lines);
        d.order = new List<int> { 0, 1 };
        d.usingNames = new List<string>();
        return (T)d;
    }

    static GameObject Mask() => Find("DialogueMask");

    /// <summary>
    /// Throws when that speaker is hidden, because Find then returns null.
    /// </summary>
    static string Line(int speaker) => Shown(Find("DialogueMask/" + speaker));

    /// <summary>
    /// Loads the X1 prefab into the main root, where the Room prefix finds it.
    /// </summary>
    static void LoadRoom() => PanelManager.GetInstance().Load("X1", "X1", PanelManager.mainRoot);

    [Fact]
    public void TappedDialogueShowsALineATapThenOpensAndSavesOnce()
    {
        Scene();
        GameObject room = Host.Prefab("X1/X1", "X1");
        GameObject door = GameWorld.Child("Door", room.transform);
        door.SetActive(false);
        ClickToShowDialogue man = Talk<ClickToShowDialogue>(room.transform, "Man", "d1", "d2");
        man.open = door;
        man.close = GameWorld.Child("Wall", room.transform);
        LoadRoom();

        Host.Click(Find(Room + "Man"));
        Host.Run(0.6f);
        Assert.Equal("Where am I? The door is locked.", Line(0));
        // A tap on the mask moves to the next line, hiding speaker 0 and showing speaker 1.
        Host.Click(Mask());
        Assert.Null(Find("DialogueMask/0"));
        Assert.Equal("The key must be near.", Line(1));
        Host.Click(Mask());
        // The last tap closes the dialogue. The mask is gone only after a Step, and by then the
        // door is shown and the wall removed.
        Host.Step();
        Assert.Null(Mask());
        Assert.NotNull(Find(Room + "Door"));
        Assert.Null(Find(Room + "Wall"));

        // Saved: the room loads again changed, and its dialogue does not come back.
        PanelManager.DestoryMains();
        // Steps once so the old rooms are cleared before X1 loads again.
        Host.Step();
        LoadRoom();
        Assert.NotNull(Find(Room + "Door"));
        Assert.Null(Find(Room + "Wall"));
        Host.Click(Find(Room + "Man"));
        Host.Run(0.6f);
        Assert.Null(Mask());
    }

    [Fact]
    public void AutoDialogueStartsByItselfOnceAndDoNotSaveKeepsNothing()
    {
        // The line asserted below is Japanese even though the constructor picked English, so the
        // scene setup takes its language from this setting.
        Application.systemLanguage = SystemLanguage.Japanese;
        Scene();
        GameObject room = Host.Prefab("X1/X1", "X1");
        ClickToShowDia2 voice = Talk<ClickToShowDia2>(room.transform, "Voice", "d1");
        voice.autoStart = true;
        voice.doNotSave = true;
        voice.close = GameWorld.Child("Wall", room.transform);
        LoadRoom();

        Host.Run(0.6f);
        Assert.Equal("ここはどこ？ドアが開かない。", Line(0));
        Host.Click(Mask());
        Host.Step();
        Assert.Null(Mask());
        Assert.Null(Find(Room + "Wall"));

        PanelManager.DestoryMains();
        Host.Step();
        // After a reload the wall is back because doNotSave kept nothing, yet the dialogue does
        // not start again.
        LoadRoom();
        Host.Run(0.6f);
        Assert.Null(Mask());
        Assert.NotNull(Find(Room + "Wall"));
    }

    [Fact]
    public void BothDialoguesWaitForTheirToolToBeHeld()
    {
        Scene();
        // The room is built directly under the main root instead of being loaded, and the Step
        // lets both dialogue components start.
        Transform room = GameWorld.Child("X1", PanelManager.mainRoot).transform;
        ClickToShowDialogue a = Talk<ClickToShowDialogue>(room, "A", "d1");
        ClickToShowDia2 b = Talk<ClickToShowDia2>(room, "B", "d2");
        a.usingNames.Add("Key");
        b.usingNames.Add("Key");
        Host.Step();

        // Neither dialogue opens while usingNames lists Key and no tool is held.
        Host.Click(a.gameObject);
        Host.Click(b.gameObject);
        Host.Run(0.6f);
        Assert.Null(Mask());

        Tools.usingTool = Tools.AddTool("Key", 1, ToolType.Untagged).gameObject;
        Host.Click(a.gameObject);
        Host.Run(0.6f);
        Assert.Equal("Where am I? The door is locked.", Line(0));
        // Closes a's dialogue so that b can open its own. b has a single line, which goes to
        // speaker 0.
        Host.Click(Mask());
        Host.Step();
        Host.Click(b.gameObject);
        Host.Run(0.6f);
        Assert.Equal("The key must be near.", Line(0));
    }

    // The game scene, Tips.xml read, SaveBuy, the TipsShop and TipsPanel prefabs, and the hints button.
    static GameObject Hints()
    {
        Scene();
        new GameObject("SaveBuy").AddComponent<SaveBuy>();
        GameObject shop = Host.Prefab("TipsShop", "TipsShop");
        foreach (string b in new[] { "Image_zuo/FreeTipsBtn", "Image_zuo/GetTipsWithCoins", "ShopClose" })
        {
            // Make builds any missing parents along each path, so the buttons and texts sit at the
            // paths the tests look up.
            Make(shop, "Panel/" + b).AddComponent<Button>();
        }
        foreach (string t in new[] { "Image_zuo/FreeTipsBtn/FreeTipsT", "Image_zuo/GetTipsWithCoins/Text", "NotEnought" })
        {
            Make(shop, "Panel/" + t).AddComponent<Text>();
        }
        foreach (string k in new[] { "All", "Level", "Other" })
        {
            string item = "Panel/Image_you/Buy" + k + "Tips/";
            Make(shop, item + "BuyBtn").AddComponent<Button>();
            Make(shop, item + "BuyBtn/Text").AddComponent<Text>();
            Make(shop, item + "BottomIma/" + k + "TipsT").AddComponent<Text>();
        }
        GameObject viewer = Host.Prefab("TipsPanel", "TipsPanel");
        foreach (string b in new[] { "Last", "Next", "Close" })
        {
            Make(viewer, b).AddComponent<Button>();
        }
        Make(viewer, "TipsPic").AddComponent<Image>();
        Make(viewer, "TipsText/ViewPort/Text").AddComponent<Text>();
        Make(viewer, "PageText").AddComponent<Text>();
        // The hints button sits on the game panel, and the Step lets Tips start before any tap.
        GameObject button = GameWorld.Ui("TipsButton", PanelManager.panel);
        button.AddComponent<Button>();
        button.AddComponent<Tips>();
        Host.Step();
        return button;
    }

    /// <summary>
    /// Walks the path one name at a time, reusing a child that Transform.Find already sees
    /// (inactive ones included) or creating it. Shared prefixes such as Panel/Image_zuo are
    /// therefore built only once.
    /// </summary>
    static GameObject Make(GameObject root, string path)
    {
        Transform t = root.transform;
        foreach (string n in path.Split('/'))
        {
            t = t.Find(n) ?? GameWorld.Child(n, t).transform;
        }
        return t.gameObject;
    }

    static GameObject Shop(string path) => Find("ShopRoot/TipsShop/Panel/" + path);

    /// <summary>
    /// The leading slash makes the path start at a root object named Canvas.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find("/Canvas/Panel/" + path);

    static string Shown(GameObject go) => go.GetComponent<Text>().text;

    [Fact]
    public void HintPagesAreBoughtForFiveCoinsEach()
    {
        PlayerPrefs.SetInt("Counts", 10);
        GameObject button = Hints();

        Host.Click(button);
        Host.Run(1);
        Assert.Equal("Hint for 5 coins", Shown(Shop("Image_zuo/GetTipsWithCoins/Text")));
        Host.Click(Shop("Image_zuo/GetTipsWithCoins"));
        Host.Run(1);
        // Buying the first page takes 5 of the 10 coins and opens the viewer at page 1 of 10.
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("Tap things to look closer.", Shown(Find(Viewer + "TipsText/ViewPort/Text")));
        Assert.Equal("1/10", Shown(Find(Viewer + "PageText")));

        Host.Click(Find(Viewer + "Next"));
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("Pick up the note in the room.", Shown(Find(Viewer + "TipsText/ViewPort/Text")));
        Assert.Equal("2/10", Shown(Find(Viewer + "PageText")));

        // Out of coins, Next closes the viewer and opens the shop; bought pages stay open for free.
        Host.Click(Find(Viewer + "Next"));
        Host.Run(1);
        Assert.Null(Find("TipsRoot"));
        Assert.NotNull(Shop("Image_zuo/GetTipsWithCoins"));
        Host.Click(Shop("Image_zuo/GetTipsWithCoins"));
        Host.Run(1);
        Assert.Equal("1/10", Shown(Find(Viewer + "PageText")));
    }

    [Fact]
    public void TooFewCoinsSaysSoOrOpensTheEarnCoinsPanelWhenTheSwitchIsOpen()
    {
        GameObject button = Hints();
        // The earn-coins prefab and GetCreateGold are present so that the open switch has a panel
        // to show.
        Host.Prefab("CreateGoldPanel", "CreateGoldPanel");
        new GameObject("Gold").AddComponent<GetCreateGold>();
        Host.Click(button);
        Host.Run(1);

        // With no Counts set in this test, the buy is refused with a message and the viewer stays
        // closed.
        Host.Click(Shop("Image_zuo/GetTipsWithCoins"));
        Host.Run(1.5f);
        Assert.Equal("Not enough coins: a hint page costs 5", Shown(Shop("NotEnought")));
        Assert.Null(Find("TipsRoot"));

        // With the switch open, the same tap replaces the shop with the earn-coins panel instead
        // of showing the message.
        PJSwitch.switchOpen = true;
        Host.Click(Shop("Image_zuo/GetTipsWithCoins"));
        Host.Run(1);
        Assert.Null(Shop("Image_zuo/GetTipsWithCoins"));
        Assert.NotNull(Find("ShopRoot/CreateGoldPanel"));
    }

    [Fact]
    public void ShopBuyButtonsAreAnsweredUnpaid()
    {
        GameObject button = Hints();
        foreach (string b in new[] { "BuyAllTips", "BuyLevelTips", "BuyOtherTips" })
        {
            // The shop closes after each buy tap, so the loop reopens it through the hints button
            // every time.
            Host.Click(button);
            Host.Run(1);
            Host.Click(Shop("Image_you/" + b + "/BuyBtn"));
            Host.Run(1);
            Assert.Null(Find("ShopRoot"));
        }
        // None of the three purchase keys reaches 6, so these buttons grant nothing.
        Assert.NotEqual(6, PlayerPrefs.GetInt("AllTipsGet"));
        Assert.NotEqual(6, PlayerPrefs.GetInt("TipsG1"));
        Assert.NotEqual(6, PlayerPrefs.GetInt("OtherTips"));
    }

    [Fact]
    public void OptionsShopButtonOpensTheEarnCoinsPanel()
    {
        GameWorld.Game();
        Host.Prefab("CreateGoldPanel", "CreateGoldPanel");
        GameObject options = GameWorld.Ui("Options", PanelManager.panel);
        foreach (string b in new[] { "ADS", "Menu", "ShopButton/ShopButton" })
        {
            Make(options, "Mask/Things/" + b).AddComponent<Button>();
        }
        GameWorld.Child("Gear", options.transform);
        // Here ts is the Mask itself, whereas the options test in FrameworkTests slides Things.
        ClickToShowUI ui = options.AddComponent<ClickToShowUI>();
        ui.ts = options.transform.Find("Mask");
        ui.pHide = GameWorld.Child("Hide", options.transform).transform;
        Host.Step();

        // The shop button opens the earn-coins panel under ShopRoot at once, without running any
        // time.
        Host.Click(Find("Options/Mask/Things/ShopButton/ShopButton"));
        Assert.NotNull(Find("ShopRoot/CreateGoldPanel"));
    }

    static GameObject Ending()
    {
        GameWorld.Game();
        Host.RegisterScene(0, () => new GameObject("Menu"));
        GameWorld.Child("X1", PanelManager.mainRoot);
        GameObject end = GameWorld.Ui("End", PanelManager.panel);
        GameWorld.Child("Text", end.transform).AddComponent<Text>();
        end.AddComponent<UIDO>();
        end.AddComponent<EndTextShow>().knifeEnd = true;
        return end;
    }

    [Fact]
    public void EndingTypesItsTextByLanguageThenATapGoesBackToTheMenu()
    {
        // Set before Ending builds, so the ending types its Chinese text.
        Language.sl = SystemLanguage.ChineseSimplified;
        GameObject end = Ending();
        Host.Run(1);
        Assert.Null(Find("Mains/X1"));
        // The X1 room is cleared within a second, and a tap while the text is still typing is not
        // taken.
        Assert.False(Host.Click(end));

        Host.Run(30);
        Assert.StartsWith("我找到了罪魁祸首", Shown(Find("End/Text")));
        Assert.EndsWith("可悲角色吧……", Shown(Find("End/Text")));
        // Now the tap is taken and loads build index 0, the Menu scene registered in Ending.
        Assert.True(Host.Click(end));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("/Menu"));
    }

    static SoundsManager Sounds()
    {
        GameObject go = new GameObject("Sounds");
        SoundsManager s = go.AddComponent<SoundsManager>();
        s.audiosource = go.AddComponent<AudioSource>();
        return s;
    }

    [Fact]
    public void VortexSpinsBlursAndTurnsThenUnwindsAndHidesItsMask()
    {
        new GameObject("EventSystem");
        Sounds();
        Vortex vortex = new GameObject("Camera").AddComponent<Vortex>();
        // Both effects sit on one camera object. Their Awake stores each one in its static
        // instance, and the blur starts disabled.
        MotionBlur blur = vortex.gameObject.AddComponent<MotionBlur>();
        blur.enabled = false;
        GameObject eye = GameWorld.Ui("Eye", null);
        ClickToShowVortex v = eye.AddComponent<ClickToShowVortex>();
        v.BigMask = GameWorld.Child("BigMask", null);
        v.BigMask.SetActive(false);
        v.mra = GameWorld.Child("Gear", null).AddComponent<Move_Rotate_Auto>();
        v.mra.enabled = false;
        Host.Step();

        Assert.True(Host.Click(eye));
        Assert.False(Host.Click(eye));
        // Part way through, the mask is shown, the vortex is turned and blurring, and the gear is
        // rotated between 150 and 170 degrees on z.
        Host.Run(0.9f);
        Assert.True(v.BigMask.activeSelf);
        Assert.True(vortex.angle > 0);
        Assert.True(blur.enabled && blur.blurAmount > 0);
        Assert.InRange(v.mra.transform.eulerAngles.z, 150, 170);

        // After three more seconds everything unwinds: angle and blur amount are back to zero, the
        // blur is off and the mask is hidden.
        Host.Run(3);
        Assert.Equal(0f, vortex.angle);
        Assert.Equal(0f, blur.blurAmount);
        Assert.False(blur.enabled);
        Assert.False(v.BigMask.activeSelf);
    }

    [Fact]
    public void VolumeSliderSetsTheMusicVolume()
    {
        SoundsManager s = Sounds();
        Slider slider = new GameObject("Volume").AddComponent<Slider>();
        slider.gameObject.AddComponent<VolumeSet>();
        Host.Run(0.6f);

        slider.value = 0.3f;
        // The volume follows the slider at once, with no frame run in between.
        Assert.Equal(0.3f, s.audiosource.volume);
    }
}
