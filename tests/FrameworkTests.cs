/*
 * Checks the level flow against built scenes: the menu and keys that start levels, ClickToLoad and
 * CY room changes, and ClickToScale panels. It also covers the ComT and RadioCheck locks, progress
 * kept or wiped across scene loads, and the sliding options menu. Scenes are registered by build
 * index with Host.RegisterScene and entered through SceneManager.LoadScene or Menu.PlayGame.
 * Prefabs are registered by folder and name with Host.Prefab before anything loads them. Progress
 * appears as named steps checked with Steps.CheckStep and as tools under Tools.ToolRoot.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FrameworkTests
{
    public FrameworkTests()
    {
        GameWorld.Reset();
    }

    /// <summary>
    /// The menu scene: Canvas/Panel holds SM, which contains the Play button and StairR/ADS, and
    /// Menu is given SM.
    /// </summary>
    static void MenuScene()
    {
        new GameObject("EventSystem");
        GameObject panel = GameWorld.Child("Panel", new GameObject("Canvas").transform);
        Transform sm = GameWorld.Child("SM", panel.transform).transform;
        GameWorld.Ui("Play", sm).AddComponent<Button>();
        GameWorld.Ui("ADS", GameWorld.Child("StairR", sm).transform).AddComponent<Button>();
        // GetMoreGameInfo is pointed at a file in the temp folder.
        new GameObject("Info").AddComponent<GetMoreGameInfo>().address = Path.Combine(Path.GetTempPath(), "no-more-games.txt");
        panel.AddComponent<Menu>().SM = sm;
    }

    /// <summary>
    /// Adds a ClickToLoad that needs no tool and no step; tests add those gates afterwards. IsMain
    /// true replaces the main room, as the Door does, while false opens a page above it, as the Box
    /// does.
    /// </summary>
    static ClickToLoad Loader(Transform parent, string name, string folder, string asset, bool isMain)
    {
        ClickToLoad c = GameWorld.Ui(name, parent).AddComponent<ClickToLoad>();
        c.FolderName = folder;
        c.LoadAssetName = asset;
        c.IsMain = isMain;
        c.usingName = "";
        c.Step_Need = new List<string>();
        return c;
    }

    // A combination lock in room X1 whose keys show digits; it opens nothing until the test adds targets.
    static ComT Lock(Transform room, params string[] digits)
    {
        // Every list starts empty. Step_Add names the step the lock records once it is solved,
        // which the tests check with CheckStep("safe").
        ComT c = GameWorld.Ui("Lock", room).AddComponent<ComT>();
        c.Keys = new List<GameObject>();
        c.keysPanels = new List<Transform>();
        c.Step_Need = new List<string>();
        c.OpenTargets = new List<GameObject>();
        c.CloseTargets = new List<GameObject>();
        c.Paths_Close = new List<string>();
        c.closePath = new List<string>();
        c.Paths_Open = new List<string>();
        c.openPath = new List<string>();
        c.destoryToolNames = new List<string>();
        c.SceneName = "X1";
        c.Step_Add = "safe";
        foreach (string d in digits)
        {
            // Keys are named K0, K1 and K2 by count, so K2 is the third key.
            GameObject k = GameWorld.Child("K" + c.Keys.Count, c.transform);
            k.AddComponent<Text>().text = d;
            c.Keys.Add(k);
        }
        return c;
    }

    static Transform Room(string name)
    {
        // Looks only among the main root's direct children and returns null when that room is not
        // loaded.
        return PanelManager.mainRoot.Find(name);
    }

    [Fact]
    public void PlayButtonKeysAndOptionsStartLevels()
    {
        foreach (string x in new[] { "X1", "X2", "X3", "X4" })
        {
            Host.Prefab(x + "/" + x + "Hall", x + "Hall");
        }
        // Scene 0 is the menu and scene 1 builds all four halls. The assertions show the hall
        // under the main root following GameStart.level.
        Host.RegisterScene(0, MenuScene);
        Host.RegisterScene(1, () => GameWorld.Build("X1Hall", "X2Hall", "X3Hall", "X4Hall"));
        SceneManager.LoadScene(0);
        Host.Step();

        Host.Click(GameObject.Find("/Canvas/Panel/SM/Play"));
        Host.Step();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, GameStart.level);
        Assert.NotNull(Room("X1Hall"));

        SceneManager.LoadScene(0);
        Host.Step();
        // Pressing C in the menu starts level 3 after a short run.
        Host.Key(KeyCode.C);
        Host.Run(0.04f);
        Assert.Equal(3, GameStart.level);
        Assert.NotNull(Room("X3Hall"));

        UIDO options = PanelManager.panel.gameObject.AddComponent<UIDO>();
        // NextLevel from level 3 goes to level 4 and sets Level3 to 6.
        options.NextLevel();
        Host.Step();
        Assert.Equal(4, GameStart.level);
        Assert.Equal(6, PlayerPrefs.GetInt("Level3"));
        Assert.NotNull(Room("X4Hall"));

        PanelManager.panel.gameObject.AddComponent<UIDO>().PlayGame(2);
        Host.Step();
        Assert.NotNull(Room("X2Hall"));
    }

    [Fact]
    public void ClickToLoadOpensRoomsAndCloseUpsBehindToolAndStepGates()
    {
        Transform x1 = Host.Prefab("X1/X1", "X1").transform;
        GameWorld.Ui("Key", x1).AddComponent<PickUpTool>();
        Loader(x1, "Door", "X1", "X2", true).Step_Need.Add("doorOpen");
        Loader(x1, "Box", "X1", "BoxPage", false).usingName = "Key";
        Host.Prefab("X1/X2", "X2");
        Host.Prefab("X1/BoxPage", "BoxPage");
        GameWorld.Game("X1");
        Transform room = Room("X1");

        Host.Click(room.Find("Box").gameObject);
        // Without the Key held, the box opens nothing, and pageRoot keeps the one child it already
        // had.
        Assert.Equal(1, PanelManager.pageRoot.childCount);
        Host.Click(room.Find("Key").gameObject);
        Host.Step();
        // After a Step the picked-up key is in ToolRoot, and tapping it there makes it the tool
        // the box accepts.
        Host.Click(Tools.ToolRoot.Find("Key").gameObject);
        Host.Click(room.Find("Box").gameObject);
        Assert.True(PanelManager.pageRoot.Find("BoxPage").gameObject.activeInHierarchy);
        Assert.False(room.gameObject.activeSelf);

        // BackToMain removes the page, hides itself and shows the room again.
        Host.Click(PanelManager.GetInstance().BackToMain);
        Host.Step();
        Assert.Equal(1, PanelManager.pageRoot.childCount);
        Assert.False(PanelManager.GetInstance().BackToMain.activeSelf);
        Assert.True(room.gameObject.activeSelf);

        // The door needs the doorOpen step. Before AddStep the tap leaves X1 in place; after it,
        // X2 replaces X1.
        Host.Click(room.Find("Door").gameObject);
        Host.Step();
        Assert.NotNull(Room("X1"));
        Steps.AddStep("doorOpen");
        Host.Click(room.Find("Door").gameObject);
        Host.Step();
        Assert.Equal(1, PanelManager.mainRoot.childCount);
        Assert.NotNull(Room("X2"));
    }

    [Fact]
    public void CYSwapsOldAndNewRooms()
    {
        GameWorld.Ui("Clock", Host.Prefab("X1/X1", "X1").transform).AddComponent<CY>();
        GameWorld.Ui("Clock", Host.Prefab("X1/X1New", "X1New").transform).AddComponent<CY>();
        GameWorld.Game("X1");

        // Each clock tap swaps X1 for X1New or back, leaving one room under the main root.
        Host.Click(Room("X1").Find("Clock").gameObject);
        Host.Run(1.5f);
        Assert.Equal(1, PanelManager.mainRoot.childCount);
        Host.Click(Room("X1New").Find("Clock").gameObject);
        Host.Run(1.5f);
        Assert.Equal(1, PanelManager.mainRoot.childCount);
        Assert.NotNull(Room("X1"));
    }

    [Fact]
    public void ClickToScaleOpensAndClosesAPanel()
    {
        GameWorld.Game();
        Transform room = GameWorld.Ui("X1", PanelManager.mainRoot).transform;
        GameObject drawer = GameWorld.Ui("Drawer", room);
        drawer.SetActive(false);
        GameObject handle = GameWorld.Ui("Handle", room);
        GameObject shut = GameWorld.Ui("Shut", drawer.transform);
        foreach (GameObject go in new[] { handle, shut })
        {
            ClickToScale s = go.AddComponent<ClickToScale>();
            s.target = drawer.transform;
            s.doScale = true;
            s.stepsAdd = new List<string>();
            // The handle opens the drawer, and Shut, inside the drawer, closes it again.
            s.closeOpen = go == handle ? ClickToScale.CloseOrOpen.Open : ClickToScale.CloseOrOpen.Close;
        }

        Host.Click(handle);
        // The EventSystem object is gone while the drawer animates and is back after 0.5 s, with
        // the drawer at full scale.
        Assert.Null(GameObject.Find("/EventSystem"));
        Host.Run(0.5f);
        Assert.True(drawer.activeSelf);
        Assert.Equal(1f, drawer.transform.localScale.x, 3);
        Assert.NotNull(GameObject.Find("/EventSystem"));

        Host.Click(shut);
        Host.Run(0.5f);
        Assert.False(drawer.activeSelf);
    }

    [Fact]
    public void ComTOpensWhatItNamesOnceSolved()
    {
        GameWorld.Game();
        Transform room = GameWorld.Ui("X1", PanelManager.mainRoot).transform;
        GameObject secret = GameWorld.Ui("Secret", room);
        secret.SetActive(false);
        GameWorld.Ui("Cover", room);
        ComT c = Lock(room, "1", "3", "5");
        c.OpenTargets.Add(secret);
        c.Paths_Close.Add("Cover");
        Host.Step();

        // One tap on the third key solves the lock. The secret shows, Cover is removed through
        // Paths_Close, the step is recorded, and the first key's Text stops taking raycasts.
        Host.Click(c.Keys[2]);
        Host.Run(0.6f);
        Assert.True(secret.activeSelf);
        Assert.Null(room.Find("Cover"));
        Assert.True(Steps.CheckStep("safe"));
        Assert.False(c.Keys[0].GetComponent<Text>().raycastTarget);
    }

    [Fact]
    public void ComTRejectsTwoTimesEightAndEightTimesTwo()
    {
        GameWorld.Game();
        Transform room = GameWorld.Ui("X1", PanelManager.mainRoot).transform;
        GameObject secret = GameWorld.Ui("Secret", room);
        secret.SetActive(false);
        ComT a = Lock(room, "3", "2", "7");
        ComT b = Lock(room, "3", "8", "1");
        a.OpenTargets.Add(secret);
        b.OpenTargets.Add(secret);
        Host.Step();

        // a's third digit goes from 7 to 8, and neither lock opens the secret or records the step.
        Host.Click(a.Keys[2]);
        Host.Click(b.Keys[2]);
        Host.Step();
        Assert.Equal("8", a.Keys[2].GetComponent<Text>().text);
        Assert.False(secret.activeSelf);
        Assert.False(Steps.CheckStep("safe"));
    }

    [Fact]
    public void ComTWithTextKeysOpensOnCorrectKey()
    {
        GameWorld.Game();
        ComT c = Lock(GameWorld.Ui("X1", PanelManager.mainRoot).transform, "B", "A");
        c.NotNums = true;
        c.ChangeText = new List<string> { "A", "B" };
        c.CorrectKey = "AB";
        Host.Step();

        // The keys start reading B then A. The first tap does not solve the lock; the second
        // matches CorrectKey AB.
        Host.Click(c.Keys[0]);
        Assert.False(Steps.CheckStep("safe"));
        Host.Click(c.Keys[1]);
        Assert.True(Steps.CheckStep("safe"));
    }

    [Fact]
    public void RadioCheckOpensClosesAndTakesTheToolOnceSolved()
    {
        GameWorld.Game();
        Transform room = GameWorld.Ui("X1", PanelManager.mainRoot).transform;
        GameObject door = GameWorld.Ui("Door", room);
        door.SetActive(false);
        GameObject cover = GameWorld.Ui("Cover", room);
        GameObject dial = GameWorld.Ui("Dial", room);
        for (int i = 0; i < 3; i++)
        {
            GameWorld.Ui("Bar" + i, dial.transform).SetActive(false);
        }
        Tools.AddTool("Battery", 1, ToolType.Untagged);
        RadioCheck r = GameWorld.Ui("Radio", room).AddComponent<RadioCheck>();
        // With correctKey {2}, the first tap on the dial leaves the door shut and the second
        // solves the radio.
        r.correctKey = new[] { 2 };
        r.fathers = new List<GameObject> { dial };
        r.step_need = new List<string>();
        r.step_add = "radio";
        r.sceneName = "X1";
        r.closePath = new List<string>();
        r.openPath = new List<string> { "Door" };
        r.openTars = new List<GameObject>();
        r.closeTars = new List<GameObject> { cover };
        r.doFade = true;
        r.destoryToolNames = new List<string> { "Battery" };
        Host.Step();

        Host.Click(dial);
        Host.Run(0.6f);
        Assert.False(door.activeSelf);
        Host.Click(dial);
        Host.Run(0.6f);
        // Solving sets finish, hides bar 2, opens Door through openPath, destroys cover, records
        // radio and takes away the Battery tool.
        Assert.True(r.finish);
        Assert.False(dial.transform.GetChild(2).gameObject.activeSelf);
        Assert.True(door.activeSelf);
        Assert.True(cover == null);
        Assert.True(Steps.CheckStep("radio"));
        Assert.Null(Tools.ToolRoot.Find("Battery"));
    }

    [Fact]
    public void ProgressSurvivesLeavingTheLevelAndComingBack()
    {
        Host.Prefab("X2/X2", "X2");
        Transform x1 = Host.Prefab("X1/X1", "X1").transform;
        GameWorld.Ui("Key", x1).AddComponent<PickUpTool>();
        // With destroy set to false the coin stays in the room and is only hidden after pickup, as
        // a later assertion shows.
        GameWorld.Ui("Coin", x1).AddComponent<PickUpTool>().destroy = false;
        GameWorld.Ui("Note", x1).AddComponent<DisableOnceHide>();
        GameWorld.Ui("Cover", x1);
        GameObject secret = GameWorld.Ui("Secret", x1);
        secret.SetActive(false);
        ComT c = Lock(x1, "1", "3", "5");
        c.OpenTargets.Add(secret);
        c.Paths_Close.Add("Cover");
        Host.RegisterScene(1, () => GameWorld.Build("X1", "X2"));
        // Level 1 is entered, and the key, the coin and the lock are all used there before
        // leaving.
        Menu.PlayGame(1);
        Host.Run(0.04f);
        Transform room = Room("X1");
        Host.Click(room.Find("Key").gameObject);
        Host.Click(room.Find("Coin").gameObject);
        Host.Click(room.Find("Lock/K2").gameObject);
        Host.Run(0.6f);

        Menu.PlayGame(2);
        Host.Step();
        // In level 2, neither level 1's step nor its tools are present.
        Assert.False(Steps.CheckStep("safe"));
        Assert.Equal(0, Tools.ToolRoot.childCount);

        Menu.PlayGame(1);
        Host.Step();
        room = Room("X1");
        // Back in level 1 everything is restored: the step, the open secret, the hidden coin, no
        // cover, key or note, and both tools.
        Assert.True(Steps.CheckStep("safe"));
        Assert.True(room.Find("Secret").gameObject.activeSelf);
        Assert.False(room.Find("Coin").gameObject.activeSelf);
        Assert.Null(room.Find("Cover"));
        Assert.Null(room.Find("Key"));
        Assert.Null(room.Find("Note"));
        Assert.Equal(2, Tools.ToolRoot.childCount);
    }

    [Fact]
    public void ClearDataWipesProgressButKeepsCoinsAndPurchases()
    {
        GameWorld.Ui("Key", Host.Prefab("X1/X1", "X1").transform).AddComponent<PickUpTool>();
        Host.RegisterScene(0, () => { });
        Host.RegisterScene(1, () => GameWorld.Build("X1"));
        PlayerPrefs.SetInt("Counts", 12);
        Menu.PlayGame(1);
        new GameObject("SaveBuy").AddComponent<SaveBuy>();
        Host.Step();
        PlayerPrefs.SetInt("ADS", 6);
        // ADS is saved as a purchase through SaveBuy before the clear.
        SaveBuy.instance.Save("ADS");
        Host.Click(Room("X1").Find("Key").gameObject);
        Steps.AddStep("seen");

        // ClearData returns to scene 0 but keeps Counts and the saved ADS value.
        PanelManager.panel.gameObject.AddComponent<UIDO>().ClearData();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(12, PlayerPrefs.GetInt("Counts"));
        Assert.Equal(6, PlayerPrefs.GetInt("ADS"));

        Menu.PlayGame(1);
        Host.Step();
        // Progress is gone: no step, the key back in the room, and no tools.
        Assert.False(Steps.CheckStep("seen"));
        Assert.NotNull(Room("X1").Find("Key"));
        Assert.Equal(0, Tools.ToolRoot.childCount);
    }

    [Fact]
    public void OptionsMenuSlidesOnATapAndHidesAfterThreeIdleSeconds()
    {
        GameWorld.Game();
        GameObject options = GameWorld.Ui("Options", PanelManager.panel);
        GameObject gear = GameWorld.Ui("Gear", options.transform);
        GameObject mask = GameWorld.Child("Mask", options.transform);
        Transform things = GameWorld.Child("Things", mask.transform).transform;
        GameWorld.Ui("ADS", things).AddComponent<Button>();
        GameWorld.Ui("Menu", things).AddComponent<Button>();
        GameWorld.Ui("ShopButton", GameWorld.Child("ShopButton", things).transform).AddComponent<Button>();
        Transform hide = GameWorld.Child("Hide", options.transform).transform;
        // Hide sits at x 300, where Things goes when it slides away.
        hide.localPosition = new Vector3(300, 0, 0);
        options.AddComponent<UIDO>();
        ClickToShowUI ui = options.AddComponent<ClickToShowUI>();
        ui.ts = things;
        ui.pHide = hide;
        Host.Step();

        // The first gear tap slides Things to 300 and hides the mask. The second brings Things
        // back to 0 and shows the mask.
        Host.Click(gear);
        Host.Run(0.7f);
        Assert.Equal(300f, things.position.x, 1);
        Assert.False(mask.activeSelf);
        Host.Click(gear);
        Host.Run(0.7f);
        Assert.Equal(0f, things.position.x, 1);
        Assert.True(mask.activeSelf);

        // After three idle seconds, not two, the menu slides away again by itself.
        Host.Run(2f);
        Assert.True(mask.activeSelf);
        Host.Run(1f);
        Assert.Equal(300f, things.position.x, 1);
        Assert.False(mask.activeSelf);

        Object.Destroy(options);
        Host.Step();
        // Destroying the options object leaves no idle callback in EachSecondsDo.
        Assert.Null(EachSecondsDo.DoSeconds3_NotDoing);
    }
}
