using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The inventory on /Canvas/Panel/Tools: each child is a tool with a ClickOnTools; usingTool is
/// the selected one.
/// </summary>
public class Tools : MonoBehaviour
{
    public static Tools instance;
    public static Transform ToolRoot;
    public static GameObject usingTool;

    //显示道具名称
    public Text toolNameText;

    private void Awake()
    {
        instance = this;
        ToolRoot = transform;
    }

    // A destroyed tool equals null, so it counts as nothing held.
    public static string GetUsingName()
    {
        return usingTool == null ? string.Empty : usingTool.name;
    }

    public static ClickOnTools AddTool(string toolName, int useTimes, ToolType toolType)
    {
        GameObject go = new GameObject(toolName);
        go.transform.SetParent(ToolRoot, false);
        go.AddComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + toolName);
        ClickOnTools c = go.AddComponent<ClickOnTools>();
        c.useTimes = useTimes;
        c.toolType = toolType;
        return c;
    }

    //道具飞到目标处，消耗一次，取消选中后执行after
    public static void UseTool(Transform target, float time, Action after)
    {
        GameObject tool = usingTool;
        Vector3 back = tool.transform.localPosition;
        tool.transform.DOMove(target.position, time).OnKill(() =>
        {
            // The tool may already be gone (e.g. Put's DestoryToolName removed it).
            if (tool != null)
            {
                tool.transform.localPosition = back;
                tool.GetComponent<ClickOnTools>().DecreaseUseTims();
            }
            instance.UnUsingTools();
            after();
        });
    }

    public void UnUsingTools()
    {
        usingTool = null;
    }

    // Key as ClickToShowDialogue builds it: level + index + language.
    public void ShowToolName(string textIndex)
    {
        TipsInfo key = new TipsInfo(GameStart.level, 0, Application.systemLanguage);
        key.page = textIndex;
        toolNameText.gameObject.SetActive(true);
        toolNameText.text = ReadXml.tipsAll[key.total];
    }
}
