// The Resources prefabs that the scripts load by name, each with the children they find.
using UnityEngine;
using UnityEngine.UI;

static partial class Program
{
    // A prefab asset at Resources path, its Image showing the sprite of that name.
    static GameObject Asset(string path)
    {
        // The prefab's name is the last path segment: "X1/Lock" gives "Lock". "TipsPanel" has no
        // slash, so LastIndexOf returns -1, the substring starts at 0, and the whole path is used.
        GameObject g = Host.Prefab(path, path.Substring(path.LastIndexOf('/') + 1));
        // The background sprite is loaded from the same Resources path as the prefab itself.
        Add<Image>(g).sprite = Resources.Load<Sprite>(path);
        return g;
    }

    static void Prefabs()
    {
        // Level 1's room: a note to read, a locked door that talks and then shows the key, a clock
        // to the room's other time, and behind the door a close-up with a lock.
        GameObject x1 = Asset("X1/X1");
        // CanRead is one of the two types for which ClickOnTools opens a close-up named after the
        // tool, and "UsingTools/Note" is built further down for that.
        Add<PickUpTool>(Ui("Note", x1, "Tools/Note")).toolType = ToolType.CanRead;
        GameObject key = Ui("Key", x1, "Tools/Key", false);
        Add<PickUpTool>(key);
        GameObject door = Ui("Door", x1, "X1/DoorShut");
        GameObject open = Ui("DoorOpen", x1, "X1/DoorOpen", false);
        Put put = Add<Put>(door);
        // "Key" matches the name of the key object made just above.
        put.usingName = "Key";
        put.hideTars.Add(door);
        put.showTars.Add(open);
        put.doorLock = Resources.Load<AudioClip>("Sounds/DoorLock");
        put.doorOpen = Resources.Load<AudioClip>("Sounds/DoorOpen");
        ClickToShowDialogue talk = Add<ClickToShowDialogue>(door);
        // Both lines have order 0, so DialogueControl shows each through the mask child named "0",
        // which the DialogueMask prefab builds below.
        talk.dialogueIndexes.AddRange(new[] { "d1", "d2" });
        talk.order.AddRange(new[] { 0, 0 });
        talk.open = key;
        ClickToLoad load = Add<ClickToLoad>(open);
        // FolderName "X1" with LoadAssetName "Lock" names the "X1/Lock" prefab built below.
        load.FolderName = "X1";
        load.LoadAssetName = "Lock";
        load.doScale = true;
        Add<CY>(Ui("Clock", x1, "X1/Clock"));

        GameObject x1New = Asset("X1/X1New");
        Add<CY>(Ui("Clock", x1New, "X1/ClockNew"));

        // ComT's rule: k1 + k2 * k3 = 19 (not 2 * 8); the ending shows when it opens.
        GameObject lk = Asset("X1/Lock");
        ComT com = Add<ComT>(lk);
        com.SceneName = "X1";
        com.Step_Add = "LockOpen";
        // Each key's Text starts at its digit: K1 shows "0", K2 "2" and K3 "5".
        string[] digits = { "0", "2", "5" };
        for (int i = 0; i < 3; i++)
        {
            com.Keys.Add(Txt("K" + (i + 1), lk, digits[i]).gameObject);
        }
        // No sprite and inactive. It is only listed in OpenTargets, so ComT decides when it
        // appears.
        GameObject end = Ui("End", lk, null, false);
        Add<EndTextShow>(end);
        Add<UIDO>(end);
        Txt("Text", end);
        com.OpenTargets.Add(end);

        GameObject note = Asset("UsingTools/Note");
        Add<CLosePanel>(note);
        Txt("Text", note, "Tap the locked door and listen. The lock: 1 3 6");
        UIDO u = UiDo("Close", note, "Close");
        Btn(u.gameObject, u.CloseUsing);

        // Speakers are children named by their order value.
        GameObject mask = Asset("DialogueMask");
        Add<DialogueControl>(mask);
        // The speaker starts inactive, as DialogueControl expects, and its Line text is added as a
        // child so GetComponentInChildren finds it.
        Ui("0", mask, "Speaker0", false);
        Txt("0/Line", mask);

        GameObject tips = Asset("TipsPanel");
        Btn(Ui("Last", tips, "Last"));
        Btn(Ui("Next", tips, "Next"));
        Btn(Ui("Close", tips, "Close"));
        Ui("TipsPic", tips);
        Txt("TipsText/ViewPort/Text", tips);
        Txt("PageText", tips);

        u = Add<UIDO>(Asset("TipsPanel2"));
        Txt("Text", u.gameObject, "Each close-up hides one more thing.");
        // Listeners run in the order given: CloseTips, then CloseMyself.
        Btn(Ui("Close", u.gameObject, "Close"), u.CloseTips, u.CloseMyself);

        GameObject shop = Ui("Panel", Asset("TipsShop"), "ShopBG");
        Txt("FreeTipsT", Btn(Ui("Image_zuo/FreeTipsBtn", shop, "BuyCoins")));
        Txt("Text", Btn(Ui("Image_zuo/GetTipsWithCoins", shop, "Coins")));
        Txt("NotEnought", shop);
        foreach (string n in new[] { "BuyAllTips/AllTipsT", "BuyLevelTips/LevelTipsT", "BuyOtherTips/OtherTipsT" })
        {
            // "BuyAllTips/AllTipsT" splits into "BuyAllTips" and "AllTipsT", giving the text path
            // "BuyAllTips/BottomIma/AllTipsT".
            string[] a = n.Split('/');
            // Go finds the existing Image_you after the first pass, so all three buy groups share
            // one Image_you.
            GameObject you = Go("Image_you", shop);
            Txt(a[0] + "/BottomIma/" + a[1], you);
            Txt("Text", Btn(Ui(a[0] + "/BuyBtn", you, "Buy")));
        }
        Btn(Ui("ShopClose", shop, "Close"));

        u = Add<UIDO>(Asset("CreateGoldPanel"));
        Btn(Ui("Watch", u.gameObject, "Video"), u.WatchUnityAD);
        Btn(Ui("Rate", u.gameObject, "Rate"), u.PJ);
        // A static method is used as the listener here, so this button needs no UIDO.
        Btn(Ui("Buy", u.gameObject, "BuyCoins"), PurchaseProcess.BuyGolds);
        Btn(Ui("Close", u.gameObject, "Close"), u.CloseMyself);

        u = Add<UIDO>(Asset("MoreGamePanel"));
        Txt("Text", u.gameObject, "More games");
        Btn(Ui("Open", u.gameObject, "AppStore"), u.MoreGame);
        Btn(Ui("Close", u.gameObject, "Close"), u.CloseMyself);

        u = Add<UIDO>(Asset("ClearDataPanel"));
        Txt("Text", u.gameObject, "Clear all progress?");
        Btn(Ui("Yes", u.gameObject, "Yes"), u.ClearData, u.CloseMyself);
        Btn(Ui("No", u.gameObject, "No"), u.CloseMyself);

        u = Add<UIDO>(Asset("AboutMe"));
        Txt("Text", u.gameObject, "A point-and-click escape game.");
        Btn(Ui("Close", u.gameObject, "Close"), u.CloseMyself);
    }
}
