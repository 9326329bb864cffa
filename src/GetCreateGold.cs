using UnityEngine;

/// <summary>
/// Opens the earn-coins panel (Resources prefab "CreateGoldPanel") in the shop root.
/// </summary>
public class GetCreateGold : MonoBehaviour
{
    public static GetCreateGold instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowCreateGoldPanel()
    {
        Transform shopRoot = PanelManager.GetInstance().shopRoot;
        shopRoot.gameObject.SetActive(true);

        // Loaded once and shown again on later opens.
        Transform panel = shopRoot.Find("CreateGoldPanel");
        if (panel == null)
        {
            panel = PanelManager.GetInstance().Load(string.Empty, "CreateGoldPanel", shopRoot).transform;
        }
        panel.gameObject.SetActive(true);
    }
}
