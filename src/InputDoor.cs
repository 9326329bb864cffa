using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Keypad; each key enters its string, and once the entry is as long as correctKey it opens on a
/// match, else starts over.
/// </summary>
public class InputDoor : PuzzleDoor
{
    public List<GameObject> keys;
    public List<string> representKeys;
    public List<Color> nomalColors;
    public List<Color> choosingColors;
    public string correctKey;
    public bool useCollider;
    public bool canRepeat = true;

    string input = string.Empty;

    void Start()
    {
        for (int i = 0; i < keys.Count; i++)
        {
            ClickToInput.AddClickToInput(this, representKeys[i], keys[i], nomalColors[i], choosingColors[i]);
        }
    }

    public void InputAKey(string key)
    {
        SoundsManager.PlaySound_Key();
        input += key;
        if (input.Length < correctKey.Length)
            return;
        if (input == correctKey)
        {
            Open();
            return;
        }
        input = string.Empty;
        // Keys used up by this try take clicks again.
        for (int i = 0; i < keys.Count; i++)
        {
            Image im = keys[i].GetComponent<Image>();
            im.DOKill();
            im.color = nomalColors[i];
            im.raycastTarget = true;
        }
    }
}
