using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A thing in a room that a tap puts in the inventory and takes out of the room.
/// </summary>
public class PickUpTool : MonoBehaviour, IPointerClickHandler
{
    //道具栏中的图片
    public Sprite pickSpirte;
    //同时隐藏的路径（相对/Canvas/Panel）
    public List<string> otherPathClose;
    public string removePlayerPrefs;
    public bool save = true;
    public bool destroy = true;
    public int useTimes = 1;
    public ToolType toolType;

    public void OnPointerClick(PointerEventData eventData)
    {
        SoundsManager.PlaySound_Pick();
        ClickOnTools tool = Tools.AddTool(name, useTimes, toolType);
        if (pickSpirte != null)
        {
            tool.GetComponent<Image>().sprite = pickSpirte;
        }
        if (save)
        {
            if (destroy)
            {
                GameSave.instance.SaveDeletePath(transform);
            }
            else
            {
                GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(transform));
            }
        }
        if (otherPathClose != null)
        {
            foreach (string path in otherPathClose)
            {
                // The path may lie in a page not loaded now; the save hides it when it loads.
                Transform other = PanelManager.panel.Find(path);
                if (other != null)
                {
                    other.gameObject.SetActive(false);
                }
                GameSave.instance.SaveSetFalse(path);
            }
        }
        if (!string.IsNullOrEmpty(removePlayerPrefs))
        {
            // A piece in a ClickToChangeTool slot: the slot is free again at once.
            PlayerPrefs.DeleteKey(removePlayerPrefs);
            transform.SetParent(null);
        }
        if (destroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
        GameSave.instance.SaveTools();
    }
}
