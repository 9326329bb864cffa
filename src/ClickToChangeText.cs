/*
 * Cycles a UI Text through a fixed list of strings on each click, plays the key sound, then has
 * the NumKeyDoor re-read its key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToChangeText : MonoBehaviour, IPointerClickHandler
{
    NumKeyDoor parent;
    List<string> strs;
    int index;
    public static void AddClickToChangeText(GameObject go, NumKeyDoor parent, List<string> strs)
    {
        ClickToChangeText cctt = go.AddComponent<ClickToChangeText>();
        cctt.Sets(parent, strs);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundsManager.PlaySound_Key();
        ChangeText();
        parent.UpdateNowKey();
    }

    void Sets(NumKeyDoor parent, List<string> strs)
    {
        this.parent = parent;
        this.strs = strs;
    }

    void ChangeText()
    {
        // Text not in the list gives -1, so the first entry is shown next; with {A,B,C} showing C,
        // index 2 becomes 3 and wraps to 0, showing A.
        index = strs.IndexOf(transform.GetComponent<Text>().text);
        index++;

        if (index >= strs.Count)
            index = 0;

        transform.GetComponent<Text>().text = strs[index];
    }
}
