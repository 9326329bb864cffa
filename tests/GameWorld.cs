// Game scene skeleton, as DESIGN.md describes it (Build makes it, Game builds it and steps a frame):
//   /EventSystem
//   /Canvas/Panel (PanelManager): Mains, Pages/VagueMain (Image, hidden), UsingRoot, TipsRoot, ShopRoot (hidden),
//                 BackToMain (hidden; Image, Button -> its UIDO.BackToMain(true)), Tools (Tools)
//   /GameSave (GameSave), /EachSecondsDo (EachSecondsDo), and /GameStart (GameStart) only when first-main names are given (index level-1);
//   without them no room loads: tests Load their rooms themselves.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameWorld
{
    public static void Reset()
    {
        Host.Reset();
        Steps.ClearSteps();
        ClickToLoad.vaguePicture = null;
        UIDO.GoldTextAll.Clear();
        Tools.usingTool = null;
        GameStart.level = 1;
        GameSave.instance = null;
        EachSecondsDo.DoSeconds75 = null;
        EachSecondsDo.DoSeconds3_NotDoing = null;
        GetMoreGameInfo.urls = null;
        Language.sl = SystemLanguage.English;
        PJSwitch.switchOpen = false;
        PurchaseManager.initFinish = false;
    }

    // Builds the game scene and runs one frame (Awake, Start).
    public static void Game(params string[] firstMains)
    {
        Host.Building(() => Build(firstMains));
        Host.Step();
    }

    // Builds the game scene only: for a scene builder (Host.RegisterScene(1, () => GameWorld.Build("X1"))).
    public static void Build(params string[] firstMains)
    {
        new GameObject("EventSystem");
        GameObject panel = Child("Panel", new GameObject("Canvas").transform);
        Child("Mains", panel.transform);
        Ui("VagueMain", Child("Pages", panel.transform).transform).SetActive(false);
        PanelManager pm = panel.AddComponent<PanelManager>();
        pm.usingRoot = Hidden("UsingRoot", panel.transform);
        pm.tipsRoot = Hidden("TipsRoot", panel.transform);
        pm.shopRoot = Hidden("ShopRoot", panel.transform);
        GameObject back = Ui("BackToMain", panel.transform);
        UIDO uido = back.AddComponent<UIDO>();
        back.AddComponent<Button>().onClick.AddListener(() => uido.BackToMain(true));
        back.SetActive(false);
        pm.BackToMain = back;
        Child("Tools", panel.transform).AddComponent<Tools>();
        new GameObject("GameSave").AddComponent<GameSave>();
        new GameObject("EachSecondsDo").AddComponent<EachSecondsDo>();
        if (firstMains.Length > 0)
        {
            new GameObject("GameStart").AddComponent<GameStart>().firstMains = new List<string>(firstMains);
        }
    }

    // New active GameObject with an Image under parent.
    public static GameObject Ui(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        return go;
    }

    // New active GameObject under parent (null: a root).
    public static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    static Transform Hidden(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.SetActive(false);
        return go.transform;
    }
}
