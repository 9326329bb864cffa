/*
 * Applies what a solved PuzzleDoor opens and closes. ShowHide closes and then opens the paths
 * under mainRoot/sceneName, opens openTars, closes closeTars and removes the named tools from the
 * inventory, saving each object change through GameSave. Open and Close animate for the shared
 * time, and Close destroys its object only once its tween ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a solved lock or puzzle opens and closes; every change is saved through GameSave.
/// </summary>
public static class ShowAndHide
{
    const float time = 0.5f;

    /// <summary>
    /// closePath and openPath lie under mainRoot/sceneName; closed things are destroyed, the named
    /// tools leave the inventory.
    /// </summary>
    public static void ShowHide(string sceneName, List<string> closePath, List<string> openPath, List<GameObject> openTars, List<GameObject> closeTars, bool doFade, bool doScale, List<string> destoryToolNames)
    {
        foreach (string p in closePath)
        {
            Close(PanelManager.mainRoot.Find(sceneName + "/" + p).gameObject, doFade, doScale);
            // The save keeps paths from /Canvas/Panel, so the path relative to mainRoot gains the
            // Mains prefix, the child that PanelManager.Awake finds mainRoot under.
            GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + p);
        }
        foreach (string p in openPath)
        {
            Open(PanelManager.mainRoot.Find(sceneName + "/" + p).gameObject, doFade, doScale);
            GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + p);
        }
        foreach (GameObject go in openTars)
        {
            Open(go, doFade, doScale);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(go.transform));
        }
        foreach (GameObject go in closeTars)
        {
            GameSave.instance.SaveDeletePath(go.transform);
            Close(go, doFade, doScale);
        }
        foreach (string n in destoryToolNames)
        {
            // Tools are inventory children named after the tool; a name not held gives null and is
            // passed over.
            Transform tool = Tools.ToolRoot.Find(n);
            if (tool != null)
            {
                tool.GetComponent<ClickOnTools>().DestoryTool();
            }
        }
    }

    static void Open(GameObject go, bool doFade, bool doScale)
    {
        go.SetActive(true);
        Image im = go.GetComponent<Image>();
        if (doFade && im != null)
        {
            // Alpha starts at 0 with the colour kept, so the object fades in from invisible.
            im.color = new Color(im.color.r, im.color.g, im.color.b, 0);
            im.DOFade(1, time);
        }
        if (doScale)
        {
            go.transform.localScale = Vector3.zero;
            go.transform.DOScale(1, time);
        }
    }

    // Destroyed once its fade or scale ends, or at once without either.
    static void Close(GameObject go, bool doFade, bool doScale)
    {
        Tweener tween = null;
        Image im = go.GetComponent<Image>();
        if (doFade && im != null)
        {
            tween = im.DOFade(0, time);
        }
        if (doScale)
        {
            // With both flags set, the scale tween replaces the fade one; both last time, so
            // destruction still waits for the whole animation.
            tween = go.transform.DOScale(0, time);
        }
        if (tween == null)
        {
            Object.Destroy(go);
        }
        else
        {
            // OnKill fires when the tween completes or is killed, for example by DOKill on the
            // transform, so the object is destroyed either way.
            tween.OnKill(() => Object.Destroy(go));
        }
    }
}
