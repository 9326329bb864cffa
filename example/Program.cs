// Plays Unity's part: the two scenes and the prefabs as the editor holds them, then typed commands drive the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Program
{
    static void Main()
    {
        // What the config and more-games servers would answer, served from the program's folder.
        string dir = AppContext.BaseDirectory;
        // Written before any scene loads.
        File.WriteAllText(dir + "gameinfo1", "{\"state\":1,\"comment\":1}");
        File.WriteAllText(dir + "moregames.txt", "https://example.org/games/next\n");

        Host.RegisterScene(0, MenuScene);
        Host.RegisterScene(1, GameScene);
        // Prefabs are built before the first scene loads.
        Prefabs();
        SceneManager.LoadScene(0);
        // Host.Run is the same call the wait command makes, with seconds as its argument.
        Host.Run(0.5f);

        string line;
        // The loop ends on quitRequested, at end of input where ReadLine returns null, or on the
        // quit command.
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == string.Empty) continue;
            Console.WriteLine("> " + line);
            // Only the first space splits the line, so "click /Canvas/Panel/Door Open" keeps
            // "/Canvas/Panel/Door Open" whole as the argument.
            string[] p = line.Split(' ', 2);
            string arg = p.Length > 1 ? p[1].Trim() : string.Empty;
            GameObject go = null;
            if (p[0] == "click" || p[0] == "press")
            {
                // GameObject.Find only finds active objects, so hidden ones report not found.
                go = GameObject.Find(arg);
                if (go == null)
                {
                    Console.WriteLine("not found: " + arg);
                    continue;
                }
            }
            switch (p[0])
            {
                case "click":
                    Host.Click(go);
                    break;
                case "press":
                    Host.Press(go);
                    break;
                case "key":
                    // TryParse takes the enum name, as in "key Escape".
                    if (!Enum.TryParse(arg, out KeyCode k)) Console.WriteLine("no such key: " + arg);
                    else Host.Key(k);
                    break;
                case "wait":
                    // A failed parse leaves s at 0, so Run(0) is called. The invariant culture
                    // makes "0.5" parse whatever the machine's locale. The continue skips the half
                    // second at the end of the loop.
                    float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s);
                    Host.Run(s);
                    continue;
                case "show":
                    Show(GameObject.Find("/Canvas").transform, string.Empty);
                    continue;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: click PATH, press PATH, key K, wait SECONDS, show, quit");
                    continue;
            }
            // Only click, press and key reach this line; it lets their effects play out before the
            // next command.
            Host.Run(0.5f);
        }
    }

    // What the screen would show: the active objects, their texts and sprites.
    static void Show(Transform t, string indent)
    {
        string s = indent + t.name;
        Image im = t.GetComponent<Image>();
        Text tx = t.GetComponent<Text>();
        if (im != null && im.sprite != null) s += " [" + im.sprite.name + "]";
        // Newlines are escaped so each object stays on one output line.
        if (tx != null && tx.text != string.Empty) s += " \"" + tx.text.Replace("\n", "\\n") + "\"";
        Console.WriteLine(s);
        for (int i = 0; i < t.childCount; i++)
        {
            // Children with activeSelf off are skipped together with their whole subtree. The
            // starting transform is printed either way.
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), indent + "  ");
        }
    }

    // ---- small builders, so the scenes read like the editor's hierarchy ----

    // Finds or makes each segment of path under parent (a root object when parent is null).
    static GameObject Go(string path, GameObject parent = null, bool on = true)
    {
        // Each segment is reused if found under the current parent, so "Image_zuo/FreeTipsBtn" and
        // "Image_zuo/GetTipsWithCoins" share one Image_zuo. With no parent the first segment is
        // always a new root.
        foreach (string n in path.Split('/'))
        {
            Transform t = parent == null ? null : parent.transform.Find(n);
            if (t == null)
            {
                GameObject g = new GameObject(n);
                if (parent != null) g.transform.SetParent(parent.transform, false);
                parent = g;
            }
            else parent = t.gameObject;
        }
        // Only the last object gets on. Segments created on the way stay active.
        parent.SetActive(on);
        return parent;
    }

    static GameObject Ui(string path, GameObject parent, string sprite = null, bool on = true)
    {
        GameObject g = Go(path, parent, on);
        // A null sprite leaves the Image with no sprite at all.
        Add<Image>(g).sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return g;
    }

    static Text Txt(string path, GameObject parent, string text = "")
    {
        // Text objects are always created active.
        Text t = Add<Text>(Go(path, parent));
        t.text = text;
        return t;
    }

    static GameObject Btn(GameObject g, params UnityAction[] calls)
    {
        Button b = Add<Button>(g);
        // Listeners are added in argument order, so they fire in that order.
        foreach (UnityAction c in calls) b.onClick.AddListener(c);
        return g;
    }

    static UIDO UiDo(string path, GameObject parent, string sprite = null) => Add<UIDO>(Ui(path, parent, sprite));

    // As the editor serializes a script: strings empty, lists empty, never null.
    static T Add<T>(GameObject g) where T : Component
    {
        T c = g.AddComponent<T>();
        // Only public instance fields that are still null are filled: strings get "" and List<>
        // fields get an empty list. Fields with initializers, and all other types, are left alone.
        // This is why put.hideTars.Add works without first creating the list.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
            else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }
        return c;
    }

    static GameObject Canvas()
    {
        Go("EventSystem");
        // Returns Panel; its parent is the Canvas, which MenuScene uses for the spinner.
        return Go("Canvas/Panel");
    }

    // Build index 0: the menu, and the managers that stay for the whole game.
    static void MenuScene()
    {
        GameObject sounds = Go("SoundsManager");
        AudioSource music = sounds.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Sounds/Music");
        SoundsManager sm = Add<SoundsManager>(sounds);
        sm.audiosource = music;
        // Every public AudioClip field is loaded from "Sounds/" followed by the field's own name.
        foreach (FieldInfo f in typeof(SoundsManager).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, Resources.Load<AudioClip>("Sounds/" + f.Name));

        GameObject managers = Go("Managers");
        Add<SaveBuy>(managers);
        Add<PurchaseManager>(managers);
        Add<UnityAD>(managers);
        Add<ReadXml>(managers);
        GetMoreGameInfo more = Add<GetMoreGameInfo>(managers);
        // Points at the file that Main wrote next to the program.
        more.address = AppContext.BaseDirectory + "moregames.txt";
        PJSwitch pj = Add<PJSwitch>(managers);
        pj.switchID = "1";
        pj.configAddress = AppContext.BaseDirectory + "gameinfo";
        pj.pjAddress = UIDO.pjAddress;
        pj.moreGameAddress = UIDO.moreGameAddress;
        pj.getMoreGameInFo = more;

        GameObject panel = Canvas();
        Add<Image>(panel).sprite = Resources.Load<Sprite>("MenuBG");
        Menu menu = Add<Menu>(panel);
        menu.SM = Go("SM", panel).transform;
        Btn(Ui("SM/Play", panel, "Play"));
        Btn(Ui("SM/StairR/ADS", panel, "NoAds"));
        Btn(Ui("SomeThings/ADS", panel, "NoAds"), PurchaseProcess.BuyAD);
        Btn(Ui("SomeThings/ReBuy", panel, "Restore"), PurchaseProcess.RestoreProducts);
        Add<UIDO>(Txt("Coins/CountText", panel).gameObject);
        UIDO u = UiDo("ClearData", panel, "ClearData");
        Btn(u.gameObject, u.ShowClearDataPanel);
        u = UiDo("About", panel, "About");
        Btn(u.gameObject, u.ShowAboutMe);
        u = UiDo("Quit", panel, "Quit");
        Btn(u.gameObject, u.ExitGame);
        menu.unLockText = Ui("UnLockText", panel, null, false);
        Btn(Ui("Buy", menu.unLockText));
        // The spinner hangs off the Canvas, not the Panel. DoRotate.Awake runs on AddComponent and
        // hides it until ShowRotate.
        Add<DoRotate>(Ui("Rotate", panel.transform.parent.gameObject, "Loading"));
    }

    // Build index 1: the game; GameStart loads the level's first room.
    static void GameScene()
    {
        GameObject panel = Canvas();
        PanelManager pm = Add<PanelManager>(panel);
        Go("Mains", panel);
        Ui("Pages/VagueMain", panel, "Vague", false);
        UIDO u = UiDo("BackToMain", panel, "Back");
        Btn(u.gameObject, () => u.BackToMain(true));
        // Hidden right after the listener is added, and handed to PanelManager as its BackToMain
        // object.
        u.gameObject.SetActive(false);
        pm.BackToMain = u.gameObject;
        Tools tools = Add<Tools>(Ui("Tools", panel, "ToolBar"));
        tools.toolNameText = Txt("ToolName", panel);
        tools.toolNameText.gameObject.SetActive(false);

        GameObject options = Ui("Options", panel, "OptionsButton");
        ClickToShowUI show = Add<ClickToShowUI>(options);
        Add<UIDO>(options);
        show.ts = Go("Mask/Things", options).transform;
        show.pHide = Go("Hide", options).transform;
        // Moves the Hide transform 300 units to the left of the options button.
        show.pHide.localPosition = new Vector3(-300, 0, 0);
        Btn(Ui("Mask/Things/ADS", options, "NoAds"));
        Btn(Ui("Mask/Things/Menu", options, "Menu"));
        Btn(Ui("Mask/Things/ShopButton/ShopButton", options, "Shop"));
        Ui("Gear", options, "Gear");

        Btn(Add<Tips>(Ui("TipsButton", panel, "Tips")).gameObject);
        Add<UIDO>(Txt("Coins/CountText", panel).gameObject);
        u = UiDo("Video", panel, "Video");
        Btn(u.gameObject, u.WatchUnityAD);
        Add<VideoButtonShow>(u.gameObject);
        u = UiDo("Rate", panel, "Rate");
        Btn(u.gameObject, u.PJ);
        Add<UnityADSHowControl>(u.gameObject);

        // The three roots start inactive; their users activate them before loading into them, as
        // ClickOnTools and GetCreateGold do.
        pm.usingRoot = Go("UsingRoot", panel, false).transform;
        pm.tipsRoot = Go("TipsRoot", panel, false).transform;
        pm.shopRoot = Go("ShopRoot", panel, false).transform;

        Add<ADS>(Go("ADS"));
        GameObject game = Go("Game");
        // GameSave is added before GameStart, so its Awake has read the steps for GameStart.level
        // by the time GameStart loads the room.
        Add<GameSave>(game);
        // Index level-1: level 1 loads "X1" from folder "X1", which is the "X1/X1" prefab built in
        // Prefabs.
        Add<GameStart>(game).firstMains = new List<string> { "X1" };
        Add<EachSecondsDo>(game);
    }
}
