/*
 * Checks each door-style puzzle in room "X1": wrong input leaves it shut, right input opens it and
 * is saved. Door<T> adds the puzzle to the room and sets the eight fields the puzzles share by
 * reflection. Tests press or tap its pieces, with 0.3 s after each, then call Shut or Opened.
 * Opened destroys the room, builds a fresh copy with Room and replays the save on it, so the open
 * state must come back from GameSave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each puzzle sits in room "X1" under Mains; solved, it destroys "Shut", shows "Open" and adds step "solved".
public class PuzzleTests
{
    Transform room;

    public PuzzleTests()
    {
        GameWorld.Reset();
        GameWorld.Game();
        room = Room();
    }

    /// <summary>
    /// Builds the fixture room: "Shut" active, "Open" hidden. Opened calls it again for the fresh
    /// copy.
    /// </summary>
    static Transform Room()
    {
        Transform r = GameWorld.Child("X1", PanelManager.mainRoot).transform;
        GameWorld.Child("Shut", r);
        GameWorld.Child("Open", r).SetActive(false);
        return r;
    }

    T Door<T>() where T : Component
    {
        T d = room.gameObject.AddComponent<T>();
        // Names must match public fields of T exactly, spelling included. A missing one makes
        // GetField return null, and SetValue then throws.
        var fields = new (string, object)[] { ("sceneName", "X1"), ("closePath", new List<string> { "Shut" }),
            ("openPath", new List<string> { "Open" }), ("Step_Need", new List<string>()), ("Step_Add", "solved"),
            ("openTars", new List<GameObject>()), ("closeTars", new List<GameObject>()), ("destoryToolNames", new List<string>()) };
        foreach (var (name, value) in fields)
        {
            typeof(T).GetField(name).SetValue(d, value);
        }
        return d;
    }

    GameObject Ui(string name) => GameWorld.Ui(name, room);

    GameObject Key(string name, string text)
    {
        GameObject go = GameWorld.Child(name, room);
        go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// Each click must land; 0.3 s passes after each so the puzzle can react before the next one.
    /// </summary>
    void Tap(params GameObject[] gos)
    {
        foreach (GameObject go in gos)
        {
            Assert.True(Host.Click(go));
            Host.Run(0.3f);
        }
    }

    /// <summary>
    /// Same pacing as Tap, but each piece goes through Host.Press instead of a click.
    /// </summary>
    void Press(params GameObject[] gos)
    {
        foreach (GameObject go in gos)
        {
            Host.Press(go);
            Host.Run(0.3f);
        }
    }

    void Shut()
    {
        // A second of time first, so an opening that came late would still be seen.
        Host.Run(1);
        Assert.NotNull(room.Find("Shut"));
        Assert.False(room.Find("Open").gameObject.activeSelf);
        Assert.False(Steps.CheckStep("solved"));
    }

    // Opened, and saved: a fresh copy of the room gets the same on replay.
    void Opened()
    {
        Host.Run(1);
        Assert.Null(room.Find("Shut"));
        Assert.True(room.Find("Open").gameObject.activeSelf);
        Assert.True(Steps.CheckStep("solved"));
        // The step lets the destroy take effect, so the fresh room is the only "X1".
        Object.Destroy(room.gameObject);
        Host.Step();
        Transform again = Room();
        GameSave.instance.Replay(again.gameObject);
        Host.Step();
        Assert.Null(again.Find("Shut"));
        Assert.True(again.Find("Open").gameObject.activeSelf);
    }

    [Fact]
    public void NumKeyDoorOpensWhenKeysReadCorrectKey()
    {
        NumKeyDoor d = Door<NumKeyDoor>();
        d.Keys = new List<GameObject> { Key("K0", "0"), Key("K1", "0") };
        d.CorrectKey = "12";
        Host.Step();
        // Each tap adds one to a key: 0,0 becomes 1,1, which reads "11" and stays shut. One more
        // tap on K1 gives "12".
        Tap(d.Keys[0], d.Keys[1]);
        Shut();
        Tap(d.Keys[1]);
        Assert.Equal("2", d.Keys[1].GetComponent<Text>().text);
        Opened();
    }

    [Fact]
    public void NumKeyDoorPanelStepsKeyAndTwinAfterItsMove()
    {
        NumKeyDoor d = Door<NumKeyDoor>();
        d.Keys = new List<GameObject> { Key("K0", "8") };
        d.keys2 = new List<Text> { Key("Twin", "8").GetComponent<Text>() };
        d.keysPanels = new List<Transform> { Ui("Panel").transform };
        d.rotatePanelY = Ui("Y").transform;
        d.rotatePanelY.position = new Vector3(0, 50, 0);
        d.CorrectKey = "0";
        Host.Step();
        // K0 goes from 8 to 9 and its twin mirrors it. The panel ends at y 0 after its move.
        Tap(d.Keys[0]);
        Assert.Equal("9", d.keys2[0].text);
        Assert.Equal(0f, d.keysPanels[0].position.y);
        Shut();
        // 9 wraps to 0, which matches CorrectKey "0".
        Tap(d.Keys[0]);
        Opened();
    }

    [Fact]
    public void InputDoorStartsOverOnWrongEntryAndFreesUsedKeys()
    {
        InputDoor d = Door<InputDoor>();
        d.keys = new List<GameObject> { Ui("A"), Ui("B"), Ui("C") };
        d.representKeys = new List<string> { "1", "2", "3" };
        d.nomalColors = new List<Color> { Color.gray, Color.gray, Color.gray };
        d.choosingColors = new List<Color> { Color.red, Color.red, Color.red };
        d.correctKey = "31";
        d.canRepeat = false;
        Host.Step();
        Tap(d.keys[0]);
        // With canRepeat false, a used key can't be clicked again.
        Assert.False(Host.Click(d.keys[0]));
        // A then B enters "12", which is not "31", so the entry starts over and A is free again.
        Tap(d.keys[1]);
        Shut();
        // C then A enters "31".
        Tap(d.keys[2], d.keys[0]);
        Opened();
    }

    [Fact]
    public void PictureKeyDoorOpensOnSwitchWhenPicturesMatch()
    {
        PictureKeyDoor d = Door<PictureKeyDoor>();
        d.pictures = new List<GameObject> { Ui("P0"), Ui("P1") };
        d.switchButton = Ui("SwitchButton");
        d.sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        d.startIds = new[] { 0, 2 };
        d.correctIds = new[] { 1, 0 };
        Host.Step();
        // P0 goes from id 0 to 1 while P1 stays at 2; 1,2 is not 1,0, so the switch leaves it
        // shut.
        Tap(d.pictures[0], d.switchButton);
        Shut();
        Tap(d.pictures[1]);
        // Id 2 wraps to 0 with three sprites.
        Assert.Same(d.sprites[0], d.pictures[1].GetComponent<Image>().sprite);
        Tap(d.switchButton);
        Opened();
    }

    [Fact]
    public void RotateKeyDoorOpensWhenAnglesMatchAndFreezesPieces()
    {
        RotateKeyDoor d = Door<RotateKeyDoor>();
        d.pieces = new List<GameObject> { Ui("R0"), Ui("R1") };
        d.correctAngles = new[] { 180f, 90f };
        Host.Step();
        Press(d.pieces[1]);
        Shut();
        // The second press comes while the first turn runs; the third finds the piece frozen.
        Host.Press(d.pieces[0]);
        Host.Step();
        Press(d.pieces[0], d.pieces[0]);
        // R0 ends at 180 after its three presses, and R1 was left at 90, so both match.
        Assert.Equal(180f, d.pieces[0].transform.eulerAngles.z, 1);
        Opened();
    }

    [Fact]
    public void MoveToOpenSendsTargetsBackOnWrongOrder()
    {
        MoveToOpen d = Door<MoveToOpen>();
        d.targets = new List<GameObject> { Ui("M0"), Ui("M1") };
        d.orders = new List<string> { "a", "b" };
        d.offset = new Vector3(0, 100, 0);
        d.correctOrder = "ba";
        Host.Step();
        // A tap moves the target by offset: M0 goes from y 0 to 100.
        Tap(d.targets[0]);
        Assert.Equal(100f, d.targets[0].transform.position.y, 1);
        // Order "ab" is wrong, so both targets go back, M0 to y 0.
        Tap(d.targets[1]);
        Shut();
        Assert.Equal(0f, d.targets[0].transform.position.y, 1);
        // M1 then M0 gives "ba".
        Tap(d.targets[1], d.targets[0]);
        Opened();
    }

    [Fact]
    public void StackRotateDoorTurnsTappedRingAndThoseAboveIt()
    {
        StackRotateDoor d = Door<StackRotateDoor>();
        d.rings = new List<Transform> { Ui("S0").transform, Ui("S1").transform, Ui("S2").transform };
        d.correctAngles = new[] { 90f, 180f, 270f };
        Host.Step();
        // S2 turns to 90, so 0, 0, 90 doesn't match.
        Tap(d.rings[2].gameObject);
        Shut();
        // Tapping S0 turns it and every ring above it by 90: 90, 90, 180.
        Tap(d.rings[0].gameObject);
        Assert.Equal(90f, d.rings[1].eulerAngles.z, 1);
        // Tapping S1 turns S1 and S2: 90, 180, 270 matches.
        Tap(d.rings[1].gameObject);
        Opened();
    }

    [Fact]
    public void CheckToOpenLampOpensWhenExactlyTheAnswerIsLit()
    {
        CheckToOpenLamp d = Door<CheckToOpenLamp>();
        Image l0 = Ui("L0").GetComponent<Image>(), l1 = Ui("L1").GetComponent<Image>(), l2 = Ui("L2").GetComponent<Image>();
        l2.gameObject.SetActive(false);
        d.lamps = new List<Image> { l0, l1, l2 };
        d.litLamps = new List<Image> { l2 };
        GameObject b0 = Ui("B0"), b1 = Ui("B1");
        b0.AddComponent<ElectricBoxClick>().tars = new[] { l0, l2 };
        // Only turns L1 off, which leaves the answer lit.
        b1.AddComponent<ElectricBoxClick>().tars = new[] { l1 };
        Host.Step();
        // B0 toggles L0 off and L2 on, so L1 and L2 are lit: more than the answer.
        Tap(b0);
        Shut();
        Tap(b1);
        Opened();
    }

    [Fact]
    public void ColorKeyDoorOpensWhenTappedColorsMatch()
    {
        ColorKeyDoor d = Door<ColorKeyDoor>();
        d.colors = new[] { Color.red, Color.green, Color.blue };
        d.gos = new[] { Ui("C0"), Ui("C1") };
        d.startColor = new[] { 0, 0 };
        d.correctOrder = new[] { 2, 1 };
        Host.Step();
        // Each tap steps a colour: 0,0 becomes 1,1, which is not 2,1.
        Tap(d.gos[0], d.gos[1]);
        Shut();
        // C0 goes to 2, blue, making 2,1.
        Tap(d.gos[0]);
        Assert.Equal(Color.blue, d.gos[0].GetComponent<Image>().color);
        Opened();
    }
}
