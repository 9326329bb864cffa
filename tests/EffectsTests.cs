/*
 * Checks the timed visual and sound components by attaching each to a fresh object. Each test then
 * runs time with Host.Run or Host.Step and asserts on the state part way through and at the end:
 * scale, sprite, active flags, image alpha, rotation and playback. The constructor resets the
 * world and adds an EventSystem object before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 2's jobs on the stand-ins: card flips, the shake, the fade-in cycle, particles, sounds.
public class EffectsTests
{
    public EffectsTests()
    {
        GameWorld.Reset();
        new GameObject("EventSystem");
    }

    static GameObject Card(out Image image)
    {
        // A card showing the Back sprite. The image is handed out so that a test can check sprite
        // swaps.
        GameObject card = new GameObject("Card");
        image = card.AddComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Cards/Back");
        return card;
    }

    [Fact]
    public void FanZhuanFlipsToItsSecondPicture()
    {
        GameObject card = Card(out Image image);
        GameObject x = GameWorld.Child("X", null);
        x.SetActive(false);
        FanZhuan flip = card.AddComponent<FanZhuan>();
        flip.pic2 = Resources.Load<Sprite>("Cards/Front");
        flip.x = x;

        Assert.True(Host.Click(card));
        // At 0.2 s the card is squeezed mid-flip and still shows the old sprite. By 0.5 s pic2 is
        // in and x is shown, and by 0.9 s the scale is back to 1.
        Host.Run(0.2f);
        Assert.InRange(card.transform.localScale.x, 0.01f, 0.99f);
        Assert.NotSame(flip.pic2, image.sprite);
        Host.Run(0.3f);
        Assert.Same(flip.pic2, image.sprite);
        Assert.True(x.activeSelf);
        Host.Run(0.4f);
        Assert.Equal(1f, card.transform.localScale.x);
    }

    [Fact]
    public void RollBackSwapsInItsOtherSide()
    {
        GameObject card = Card(out _);
        GameObject other = GameWorld.Child("Other", null), open = GameWorld.Child("Open", null), close = GameWorld.Child("Close", null);
        other.SetActive(false);
        open.SetActive(false);
        RollBack roll = card.AddComponent<RollBack>();
        roll.changeObj = other;
        roll.open = open;
        roll.close = close;

        Assert.True(Host.Click(card));
        // By 0.45 s the other side and open are shown, close is destroyed, and the other side is
        // still growing. By 0.9 s it is full size and the card itself is destroyed.
        Host.Run(0.45f);
        Assert.True(other.activeSelf && open.activeSelf);
        // == null is true for a destroyed Unity object, which is why it is used here rather than
        // Assert.Null.
        Assert.True(close == null);
        Assert.True(other.transform.localScale.x < 1);
        Host.Run(0.45f);
        Assert.Equal(1f, other.transform.localScale.x);
        Assert.True(card == null);
    }

    [Fact]
    public void RotateOnceEnableShakesAndComesBack()
    {
        GameObject go = new GameObject("Shake");
        Host.Building(() => go.AddComponent<Rotate_OnceEnable>().rotateAngle = 30);
        Host.Step();
        // After 0.18 s z is within 0.5 of 30. A second later it is back at 0 and the object still
        // exists.
        Host.Run(0.18f);
        Assert.Equal(30f, go.transform.eulerAngles.z, 0.5f);
        Host.Run(1f);
        Assert.Equal(0f, go.transform.eulerAngles.z);
        Assert.True(go != null);
    }

    [Fact]
    public void FadeBuyOrderFadesImagesInOneByOneAndRepeats()
    {
        List<Image> imas = new List<Image>();
        Host.Building(() =>
        {
            GameObject root = new GameObject("Order");
            for (int i = 0; i < 2; i++)
            {
                // Ui objects carry an Image, which the list collects.
                GameObject go = GameWorld.Ui("Ima" + i, root.transform);
                go.SetActive(false);
                imas.Add(go.GetComponent<Image>());
            }
            root.AddComponent<FadeBuyOrder>().imas = imas;
        });

        // At 1.3 s the first image is fading in and the second is still hidden. At 2.3 s both are
        // opaque, and by 3.3 s the cycle has started over.
        Host.Run(1.3f);
        Assert.True(imas[0].gameObject.activeSelf);
        Assert.InRange(imas[0].color.a, 0.01f, 0.99f);
        Assert.False(imas[1].gameObject.activeSelf);
        Assert.Equal(0f, imas[1].color.a);
        Host.Run(1f);
        Assert.All(imas, i => Assert.Equal(1f, i.color.a));
        Host.Run(1f);
        Assert.True(imas[0].color.a < 1);
        Assert.Equal(0f, imas[1].color.a);
    }

    [Fact]
    public void DisOnParticleShowsParticlesOnlyWhileInactive()
    {
        GameObject go = new GameObject("Dis");
        GameObject p = GameWorld.Child("Particle", null);
        Host.Building(() => go.AddComponent<Dis_ON_Particle>().particles = new List<GameObject> { p });
        // The particles are hidden while the object is active and shown while it is disabled.
        Assert.False(p.activeSelf);
        go.SetActive(false);
        Assert.True(p.activeSelf);
        go.SetActive(true);
        Assert.False(p.activeSelf);
    }

    [Fact]
    public void SoundsManagerPlaysMusicAndEffectsOnce()
    {
        SoundsManager Manager()
        {
            GameObject go = new GameObject("Sounds");
            SoundsManager m = null;
            Host.Building(() =>
            {
                m = go.AddComponent<SoundsManager>();
                m.audiosource = go.AddComponent<AudioSource>();
                m.Pick = Resources.Load<AudioClip>("Sounds/Pick");
            });
            Host.Step();
            return m;
        }
        SoundsManager sm = Manager();
        AudioSource music = sm.audiosource;
        Assert.Same(sm, SoundsManager.instance);
        Assert.True(music.isPlaying);
        sm.PauseMusic();
        Assert.False(music.isPlaying);
        sm.PlayMusic();
        Assert.True(music.isPlaying);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // The one-shot is checked through what it writes to the console. The finally block
        // restores Console.Out even if the call throws.
        Console.SetOut(log);
        try
        {
            SoundsManager.PlaySound_Pick();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("one shot Pick", log.ToString());

        SoundsManager second = Manager();
        Host.Step();
        // A second manager is destroyed after a Step, and the first stays the instance.
        Assert.True(second == null);
        Assert.Same(sm, SoundsManager.instance);
    }
}
