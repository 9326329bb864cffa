/*
 * Owns a set of Radio groups and opens the next part of the scene once each group shows the count
 * given in correctKey at the same index. Start adds a Radio to every entry of fathers, each Radio
 * calls CheckIfCorrect after its click, and once solved, finish stops all Radios from reacting.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

//控制包含多个按钮的父级，集中管量按钮管理
public class RadioCheck : MonoBehaviour
{
    /// <summary>
    /// One entry per fathers group: the number of shown children that group must have.
    /// </summary>
    public int[] correctKey;
    public List<GameObject> fathers;
    public bool finish;

    //前置步骤
    public List<string> step_need;
    //增加步骤
    public string step_add;

    //打开路径以及存档
    public string sceneName;
    public List<string> closePath;
    public List<string> openPath;

    //出现与消失物体
    public List<GameObject> openTars;
    public List<GameObject> closeTars;
    public bool doFade;
    public bool doScale;
    public List<string> destoryToolNames;


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < fathers.Count; i++)
        {
            fathers[i].AddComponent<Radio>().check = this;
        }
    }

    //是否都正确
    public void CheckIfCorrect()
    {
        for (int i = 0; i < fathers.Count; i++)
        {
            if (fathers[i].GetComponent<Radio>().activeCount != correctKey[i])
            {
                return;
            }
        }
        // Steps are checked only after the pattern matches, so a right pattern before the steps
        // are done does nothing, and a later click must reproduce it.
        if (step_need.Count > 0 && !Steps.CheckStep(step_need))
        {
            return;
        }
        if (!string.IsNullOrEmpty(step_add))
        {
            Steps.AddStep(step_add);
        }
        ShowAndHide.ShowHide(sceneName, closePath, openPath, openTars, closeTars, doFade, doScale, destoryToolNames);
        finish = true;
    }
}
