/*
 * A colour puzzle door. Start attaches ClickToChangeColor to each object in gos and sets its first
 * colour. OpenDoor opens the scene through ShowAndHide once each object's x equals its entry in
 * correctOrder and the needed steps are done.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ColorKeyDoor : MonoBehaviour
{
    public Color[] colors;
    public GameObject[] gos;
    public int[] correctOrder;
    public int[] startColor;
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

    bool finish;


    void Start()
    {
        // startColor runs parallel to gos: entry i picks object i's first colors entry and is also
        // its starting x.
        for (int i = 0; i < gos.Length; i++)
        {
            GameObject go = gos[i];
            ClickToChangeColor.AddClickToColor(go, this, colors);
            go.GetComponent<ClickToChangeColor>().x = startColor[i];
            go.GetComponent<Image>().color = colors[startColor[i]];
        }
    }

    public void OpenDoor()
    {
        if (finish)
        {
            return;
        }

        SoundsManager.PlaySound_Key();

        // Only the first correctOrder.Length objects are compared; with correctOrder {2,0,1},
        // gos[0] needs x 2, gos[1] needs 0 and gos[2] needs 1. The key sound plays even when the
        // check fails.
        for (int i = 0; i < correctOrder.Length; i++)
        {
            if (gos[i].GetComponent<ClickToChangeColor>().x != correctOrder[i])
            {
                return;
            }
        }

        if(Step_Need.Count > 0)
        {
            if (!Steps.CheckStep(Step_Need))
            {
                return;
            }
        }

        if (!string.IsNullOrEmpty(Step_Add))
        {
            Steps.AddStep(Step_Add);
        }

        SoundsManager.PlaySound_OpenDoor();
        finish = true;
        ShowAndHide.ShowHide(sceneName, closePath, openPath, openTars, closeTars, doFade, doScale, destoryToolNames);
    }
}
