/*
 * Turns a UI Text into a clickable digit for a NumKeyDoor. AddClickToChangeNum attaches the
 * handler and links it to its door. When the door has key panels, each click hands this object to
 * the door's RotatePanel. Otherwise the digit advances here and the door is then asked to re-read
 * its current key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToChangeNum : MonoBehaviour, IPointerClickHandler
{
    NumKeyDoor parent;

    static Dictionary<string, int> ed;

    public static void AddClickToChangeNum(GameObject go, NumKeyDoor parent)
    {
        ClickToChangeNum cctc = go.AddComponent<ClickToChangeNum>();
        cctc.parent = parent;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (parent.keysPanels != null && parent.keysPanels.Count > 0)
        {
            parent.RotatePanel(this.gameObject);
        }
        else
        {
            ChangeText(this.transform);
            parent.UpdateNowKey();
        }
    }

    /// <summary>
    /// Steps the digit forward by one and wraps 9 back to 0, so "4" becomes "5" and "9" becomes
    /// "0"; text that is not a single digit stays as it is.
    /// </summary>
    public static void ChangeText(Transform t)
    {
        Text text = t.GetComponent<Text>();

        switch (text.text)
        {
            case ("0"):
                text.text = "1";
                break;
            case ("1"):
                text.text = "2";
                break;
            case ("2"):
                text.text = "3";
                break;
            case ("3"):
                text.text = "4";
                break;
            case ("4"):
                text.text = "5";
                break;
            case ("5"):
                text.text = "6";
                break;
            case ("6"):
                text.text = "7";
                break;
            case ("7"):
                text.text = "8";
                break;
            case ("8"):
                text.text = "9";
                break;
            case ("9"):
                text.text = "0";
                break;
        }
    }
}
