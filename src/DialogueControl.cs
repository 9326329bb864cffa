using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// On the "DialogueMask" prefab: shows one line a tap. Each speaker is a child of the mask named
/// by its order value ("0", "1", ...), kept inactive, with a Text (on it or below it) for the line.
/// </summary>
public class DialogueControl : MonoBehaviour, IPointerClickHandler
{
    List<string> contents;
    List<int> order;
    GameObject open;
    GameObject close;
    bool doNotSave = true;
    int index;
    GameObject speaker;

    public void Set_Order_Contents(List<string> contents, List<int> order)
    {
        this.contents = contents;
        this.order = order;
        index = 0;
        ShowLine();
    }

    public void Set_Order_Contents(List<string> contents, List<int> order, GameObject open, GameObject close, bool doNotSave)
    {
        this.open = open;
        this.close = close;
        this.doNotSave = doNotSave;
        Set_Order_Contents(contents, order);
    }

    void ShowLine()
    {
        if (speaker != null)
        {
            speaker.SetActive(false);
        }
        speaker = transform.Find(order[index].ToString()).gameObject;
        speaker.SetActive(true);
        speaker.GetComponentInChildren<Text>().text = contents[index];
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        index++;
        if (index < contents.Count)
        {
            ShowLine();
            return;
        }

        // After the last line the mask closes and the targets change, saved unless doNotSave.
        Destroy(gameObject);
        if (open != null)
        {
            open.SetActive(true);
            if (!doNotSave) GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform));
        }
        if (close != null)
        {
            close.SetActive(false);
            if (!doNotSave) GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(close.transform));
        }
    }
}
