using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Number or text lock like ComT; opens when the keys' texts read together equal CorrectKey.
/// </summary>
public class NumKeyDoor : PuzzleDoor
{
    public List<GameObject> Keys;
    public List<Text> keys2;
    public List<Transform> keysPanels;
    public Transform rotatePanelY;
    public bool NotNums;
    public List<string> ChangeText;
    public string CorrectKey = string.Empty;

    void Start()
    {
        foreach (GameObject k in Keys)
        {
            if (!NotNums)
                ClickToChangeNum.AddClickToChangeNum(k, this);
            else
                ClickToChangeText.AddClickToChangeText(k, this, ChangeText);
        }
    }

    public void UpdateNowKey()
    {
        SoundsManager.PlaySound_Key();
        string nowKey = string.Empty;
        foreach (GameObject k in Keys)
            nowKey += k.GetComponent<Text>().text;
        if (nowKey == CorrectKey)
            Open();
    }

    // As ComT: the panel moves to rotatePanelY, then the key and its twin in keys2 step on.
    public void RotatePanel(GameObject k)
    {
        Text t = k.GetComponent<Text>();
        int i = Keys.IndexOf(k);
        Transform panel = keysPanels[i];
        t.raycastTarget = false;
        panel.DOKill();
        Vector3 rawPos = panel.position;
        panel.DOMoveY(rotatePanelY.position.y, 0.2f).SetEase(Ease.Linear).OnKill(delegate ()
        {
            ClickToChangeNum.ChangeText(k.transform);
            ClickToChangeNum.ChangeText(keys2[i].transform);
            panel.position = rawPos;
            t.raycastTarget = true;
            UpdateNowKey();
        });
    }
}

/// <summary>
/// The fields and the opening that the puzzle doors share with ColorKeyDoor.
/// </summary>
public abstract class PuzzleDoor : MonoBehaviour
{
    public List<GameObject> closeTars;
    public List<GameObject> openTars;
    public List<string> Step_Need;
    public string Step_Add;
    public bool doScale = true;
    public string sceneName;
    public List<string> closePath;
    public List<string> openPath;
    public bool doFade;
    public List<string> destoryToolNames;

    protected bool finish;

    // Opens once, as ColorKeyDoor does; false when already open or a needed step is missing.
    protected bool Open()
    {
        if (finish || (Step_Need.Count > 0 && !Steps.CheckStep(Step_Need)))
            return false;
        if (!string.IsNullOrEmpty(Step_Add))
            Steps.AddStep(Step_Add);
        SoundsManager.PlaySound_OpenDoor();
        finish = true;
        ShowAndHide.ShowHide(sceneName, closePath, openPath, openTars, closeTars, doFade, doScale, destoryToolNames);
        return true;
    }

    // Angles in degrees match when they differ by a whole number of turns.
    protected static bool SameAngle(float a, float b)
    {
        return Math.Abs(Math.IEEERemainder(a - b, 360)) < 1;
    }
}
