/*
 * Tests inventory tools against room puzzles in a freshly built game scene, and checks that the
 * save brings back what was picked up or spent. The constructor resets static state, builds the
 * scene without first mains so no room loads, adds room "X1" under the main root plus a
 * SoundsManager, then steps a frame. Each test wires components through their public fields and
 * drives them with Tap and Use, a click followed by half a second of game time. Log captures
 * console output to read played sounds. Reload rebuilds scene 1 so the inventory comes back from
 * GameSave, then a new "X1" is replayed to check saved room state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Room "X1" under Mains; sounds print through a SoundsManager, read from the console.
public class InventoryTests
{
    /// <summary>
    /// Parent of every object made through Ui; tests point it at a new "X1" after Reload, because
    /// the rebuilt scene has none.
    /// </summary>
    Transform room;

    public InventoryTests()
    {
        // Runs first so steps, the held tool and the GameSave instance left by an earlier test
        // don't carry into this one.
        GameWorld.Reset();
        GameWorld.Game();
        room = GameWorld.Child("X1", PanelManager.mainRoot).transform;
        GameObject s = new GameObject("Sounds");
        s.AddComponent<SoundsManager>().audiosource = s.AddComponent<AudioSource>();
        // Gives the new room and SoundsManager a frame before any test starts tapping.
        Host.Step();
    }

    // As Unity's inspector leaves them: lists empty, not null.
    static T Add<T>(GameObject go) where T : Component
    {
        // Only public fields are visited. Each one still null whose type is generic, such as a
        // List<GameObject>, gets a new instance from its parameterless constructor, so tests can
        // call hideTars.Add straight away. Null arrays and other non-generic fields stay null.
        T c = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
        {
            if (f.GetValue(c) == null && f.FieldType.IsGenericType)
            {
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
        return c;
    }

    GameObject Ui(string name, bool active = true)
    {
        GameObject go = GameWorld.Ui(name, room);
        // Inactive targets can still be reached with room.Find, because Transform.Find also
        // returns inactive children.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Null-conditional, so a spent or missing tool gives null, which several tests assert.
    /// </summary>
    static GameObject Tool(string name) => Tools.ToolRoot.Find(name)?.gameObject;

    static string Log(Action a)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console.Out is swapped for a StringWriter so sound output can be searched. The finally
        // block puts the original writer back even when a or an assertion inside it throws.
        Console.SetOut(log);
        try
        {
            a();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static void Tap(GameObject go)
    {
        // The click must land. The half second that follows lets effects started by the click run
        // before the next step.
        Assert.True(Host.Click(go));
        Host.Run(0.5f);
    }

    // Held tool (or none) on target.
    static void Use(string tool, GameObject target)
    {
        // Clears any tool still held from a previous step, so a null tool means the target really
        // is tapped empty-handed.
        Tools.usingTool = null;
        if (tool != null)
        {
            Tap(Tool(tool));
        }
        Tap(target);
    }

    // The game scene again, its inventory restored from the save.
    static void Reload()
    {
        // No first mains are given, so the rebuilt scene loads no room and the inventory can only
        // come from the save.
        Host.RegisterScene(1, () => GameWorld.Build());
        SceneManager.LoadScene(1);
        Host.Step();
    }

    [Fact]
    public void PickedToolOpensPutOnlyWhenRightAndIsSpent()
    {
        Add<PickUpTool>(Ui("Key"));
        Add<PickUpTool>(Ui("Coin"));
        Put put = Add<Put>(Ui("Door"));
        put.usingName = "Key";
        put.step_Add = "door";
        put.doorLock = Resources.Load<AudioClip>("Sounds/Lock");
        put.hideTars.Add(Ui("Shut"));
        put.showTars.Add(Ui("Open", false));
        Tap(room.Find("Coin").gameObject);
        // The first tap selects the Coin and the second puts it down, so nothing is held
        // afterwards.
        Tap(Tool("Coin"));
        Tap(Tool("Coin"));
        Assert.Equal("", Tools.GetUsingName());

        // Both an empty hand and the wrong tool must play the lock sound and leave the door, its
        // targets and its step unchanged.
        foreach (string wrong in new[] { null, "Coin" })
        {
            Assert.Contains("one shot Lock", Log(() => Use(wrong, put.gameObject)));
            Assert.True(room.Find("Shut").gameObject.activeSelf);
            Assert.False(room.Find("Open").gameObject.activeSelf);
            Assert.False(Steps.CheckStep("door"));
        }

        Tap(room.Find("Key").gameObject);
        // Picking up removes the Key from the room.
        Assert.Null(room.Find("Key"));
        Use("Key", put.gameObject);
        // Extra time so the door's show and hide targets have finished before the checks.
        Host.Run(2);
        Assert.True(room.Find("Open").gameObject.activeSelf);
        Assert.False(room.Find("Shut").gameObject.activeSelf);
        Assert.True(Steps.CheckStep("door"));
        Assert.Null(Tool("Key"));
        Assert.Equal("", Tools.GetUsingName());

        // The saved inventory holds the Coin only; the Key stays out of the room.
        Reload();
        Assert.Equal(1, Tools.ToolRoot.childCount);
        Assert.NotNull(Tool("Coin"));
        room = GameWorld.Child("X1", PanelManager.mainRoot).transform;
        Ui("Key");
        // Replay applies the saved room state to the fresh room, so the Key that was picked up
        // earlier is removed again.
        GameSave.instance.Replay(room.gameObject);
        Host.Step();
        Assert.Null(room.Find("Key"));
    }

    [Fact]
    public void PutPicsWithToolsTakesToolsInTurnThenFinishes()
    {
        // A is added with 2. The asserts below show one use leaves useTimes at 1 and a second use
        // removes the tool.
        Tools.AddTool("A", 2, ToolType.Untagged);
        Tools.AddTool("B", 1, ToolType.Untagged);
        PutPicsWithTools shelf = Add<PutPicsWithTools>(Ui("Shelf"));
        // Each accepted tool opens the next openTars entry in order. A, A, B opens A1, A2, B1, and
        // the last one also shows finalOpenTars.
        shelf.usingToolNames = new List<string> { "A", "A", "B" };
        shelf.SameTool = true;
        shelf.NotFade = true;
        shelf.step_Add = "shelf";
        shelf.openTars = new List<GameObject> { Ui("A1", false), Ui("A2", false), Ui("B1", false) };
        shelf.finalOpenTars.Add(Ui("Done", false));
        Host.Step();

        Use("A", shelf.gameObject);
        Assert.True(room.Find("A1").gameObject.activeSelf);
        Assert.Equal(1, Tool("A").GetComponent<ClickOnTools>().useTimes);
        Use("A", shelf.gameObject);
        Assert.Null(Tool("A"));
        Assert.False(Steps.CheckStep("shelf"));
        Use("B", shelf.gameObject);
        Assert.True(room.Find("B1").gameObject.activeSelf);
        Assert.True(room.Find("Done").gameObject.activeSelf);
        Assert.True(Steps.CheckStep("shelf"));
        // Once finished, the shelf object itself is gone from the room.
        Assert.Null(room.Find("Shelf"));
        Reload();
        Assert.Equal(0, Tools.ToolRoot.childCount);
        room = GameWorld.Child("X1", PanelManager.mainRoot).transform;
        GameObject a1 = Ui("A1", false);
        GameSave.instance.Replay(room.gameObject);
        Host.Step();
        // Replay reopens the first target on the fresh room.
        Assert.True(a1.activeSelf);
    }

    [Fact]
    public void PutHidesItsHideTargetsOnceTheFinalOnesShow()
    {
        Put put = Add<Put>(Ui("Lever"));
        put.hideTars.Add(Ui("Shut"));
        put.showTars.Add(Ui("Open", false));
        GameObject light = Ui("Light", false);
        light.GetComponent<Image>().raycastTarget = false;
        put.finalShowTars.Add(light);
        // The lever has no usingName, so a tap with no tool held is enough.
        Tap(put.gameObject);
        // Three seconds let the final targets show; only after that is Shut checked as hidden.
        Host.Run(3);
        Assert.True(light.activeSelf);
        Assert.False(room.Find("Shut").gameObject.activeSelf);
    }

    [Fact]
    public void PutInCorrectPositionTakesPiecesBackAndOpensInOrder()
    {
        PutInCorrectPosition board = Add<PutInCorrectPosition>(Ui("Board"));
        GameObject s0 = Ui("S0"), s1 = Ui("S1");
        board.tars = new List<GameObject> { s0, s1 };
        // Both fields share one list, so the names accepted and the order that counts as correct
        // are the same.
        board.putNames = board.correctNames = new List<string> { "Red", "Blue" };
        board.pics = new List<Sprite> { Resources.Load<Sprite>("Red"), Resources.Load<Sprite>("Blue") };
        board.failedOpen = Ui("Fail", false);
        // With 2 slots and a count of 2, the fail object shows only once both slots hold pieces in
        // the wrong order.
        board.failedCheckCounts = 2;
        board.steps_add.Add("board");
        Tools.AddTool("Red", 1, ToolType.Untagged);
        Tools.AddTool("Blue", 1, ToolType.Untagged);
        Host.Run(0.1f);

        Use("Blue", s0);
        // The placed piece becomes a child of the slot, named after its tool, and the tool leaves
        // the inventory.
        Assert.Equal("Blue", s0.transform.GetChild(0).name);
        Assert.Null(Tool("Blue"));
        Assert.False(board.failedOpen.activeSelf);
        Use("Red", s1);
        Assert.True(board.failedOpen.activeSelf);
        Assert.False(Steps.CheckStep("board"));

        Tap(s0.transform.GetChild(0).gameObject);
        Tap(s1.transform.GetChild(0).gameObject);
        // Tapping a placed piece takes it back, so both slots empty and both tools return.
        Assert.Equal(0, s0.transform.childCount + s1.transform.childCount);
        Assert.Equal(2, Tools.ToolRoot.childCount);

        // The fail object isn't hidden again by the board, so the test clears it before the
        // correct try.
        board.failedOpen.SetActive(false);
        Use("Red", s0);
        Use("Blue", s1);
        Assert.True(Steps.CheckStep("board"));
        Assert.False(board.failedOpen.activeSelf);
        Assert.Equal(0, Tools.ToolRoot.childCount);
    }

    [Fact]
    public void CanReadToolsOpenCloseUpsOneAtATimeThatCloseAgain()
    {
        // Close-ups of CanRead tools are shown under this root, which starts hidden.
        Transform usingRoot = PanelManager.GetInstance().usingRoot;
        foreach (string name in new[] { "Note", "Box" })
        {
            GameObject prefab = Host.Prefab("UsingTools/" + name, name);
            // Each close-up prefab gets a CLosePanel and a child Close button wired to
            // UIDO.CloseUse.
            prefab.AddComponent<CLosePanel>();
            GameWorld.Child("Close", prefab.transform).AddComponent<Button>().onClick.AddListener(UIDO.CloseUse);
            Tools.AddTool(name, 1, ToolType.CanRead);
        }

        Tap(Tool("Note"));
        // The first tap only selects the tool; the second opens its close-up.
        Assert.False(usingRoot.gameObject.activeSelf);
        Tap(Tool("Note"));
        Assert.True(usingRoot.Find("Note").gameObject.activeInHierarchy);
        Tap(usingRoot.Find("Note").gameObject);
        Assert.False(usingRoot.gameObject.activeSelf);

        // A second tool's close-up shows alone, and its Close button closes it.
        Tap(Tool("Box"));
        Tap(Tool("Box"));
        Assert.True(usingRoot.Find("Box").gameObject.activeInHierarchy);
        // Only one close-up sits under the root, so the Note's close-up is not left there.
        Assert.Equal(1, usingRoot.childCount);
        Tap(usingRoot.Find("Box/Close").gameObject);
        Assert.False(usingRoot.gameObject.activeSelf);
        Assert.Equal("", Tools.GetUsingName());
        // Closing clears the held tool but keeps the Box in the inventory.
        Assert.NotNull(Tool("Box"));

        // After a Close button, a close-up still closes on its own tap.
        Tap(Tool("Note"));
        Tap(Tool("Note"));
        Assert.True(usingRoot.Find("Note").gameObject.activeInHierarchy);
        Tap(usingRoot.Find("Note").gameObject);
        Assert.False(usingRoot.gameObject.activeSelf);
    }

    [Fact]
    public void ClickToShowTextShowsToolName()
    {
        Application.systemLanguage = SystemLanguage.Japanese;
        // ReadXml supplies tool names for the system language, set to Japanese just before it.
        new GameObject("Xml").AddComponent<ReadXml>();
        Text t = Ui("Name", false).AddComponent<Text>();
        Tools.instance.toolNameText = t;
        GameObject note = Ui("NoteOnDesk");
        note.AddComponent<ClickToShowText>().textIndex = "Note";
        // Lets ReadXml and the click component start before the tap.
        Host.Run(0.1f);

        Tap(note);
        Assert.True(t.gameObject.activeSelf);
        Assert.Equal("メモ", t.text);
    }

    [Fact]
    public void ClickToShowSoundPlaysOnlyWithRightTool()
    {
        Tools.AddTool("Bell", 1, ToolType.Untagged);
        Tools.AddTool("Cup", 1, ToolType.Untagged);
        ClickToShowSound s = Ui("Stand").AddComponent<ClickToShowSound>();
        s.useName = "Bell";
        s.ac = Resources.Load<AudioClip>("Sounds/Ring");

        // Neither an empty hand nor the wrong tool plays the clip; only the Bell does.
        Assert.DoesNotContain("Ring", Log(() => Use(null, s.gameObject)));
        Assert.DoesNotContain("Ring", Log(() => Use("Cup", s.gameObject)));
        Assert.Contains("one shot Ring", Log(() => Use("Bell", s.gameObject)));
    }
}
