using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One tool in the inventory: a tap selects it, a second tap unselects it or, for CanOpen and
/// CanRead, opens its close-up "UsingTools/name" in usingRoot.
/// </summary>
public class ClickOnTools : MonoBehaviour, IPointerClickHandler
{
    public int useTimes = 1;
    public ToolType toolType;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tools.usingTool != gameObject)
        {
            Tools.usingTool = gameObject;
            SoundsManager.PlaySound_UseTool();
        }
        else if (toolType == ToolType.CanOpen || toolType == ToolType.CanRead)
        {
            SoundsManager.PlaySound_OpenTool();
            PanelManager pm = PanelManager.GetInstance();
            // CLosePanel counts on one close-up at a time, so the others are removed first.
            PanelManager.UnLoadUsingTools(true);
            pm.usingRoot.gameObject.SetActive(true);
            pm.Load("UsingTools", name, pm.usingRoot);
        }
        else
        {
            Tools.instance.UnUsingTools();
        }
    }

    //消耗一次，用完删除
    public void DecreaseUseTims()
    {
        useTimes--;
        if (useTimes < 1)
        {
            DestoryTool();
            return;
        }
        GameSave.instance.SaveTools();
    }

    // Leaves ToolRoot at once, as Destroy waits for the end of the frame and the save walks
    // ToolRoot now.
    public void DestoryTool()
    {
        transform.SetParent(null);
        Destroy(gameObject);
        GameSave.instance.SaveTools();
    }
}
