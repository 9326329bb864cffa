using UnityEngine;

/// <summary>
/// Sits on /Canvas/Panel: loads mains and pages from Resources and takes the player back to the main.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    public static Transform panel;
    public static Transform mainRoot;
    public static Transform pageRoot;

    public Transform usingRoot;
    public Transform tipsRoot;
    public Transform shopRoot;
    public GameObject BackToMain;

    // Set by ClickToScale; closed when the player goes back to the main.
    public Transform closeSecondary;
    public Transform closeSecondaryBG;

    void Awake()
    {
        instance = this;
        panel = transform;
        mainRoot = transform.Find("Mains");
        pageRoot = transform.Find("Pages");
    }

    public static PanelManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Instantiates Resources "folder/name" under parent, named name, with its saved changes replayed.
    /// </summary>
    public GameObject Load(string folder, string name, Transform parent)
    {
        string path = string.IsNullOrEmpty(folder) ? name : folder + "/" + name;
        GameObject go = Instantiate(Resources.Load<GameObject>(path), parent, false);
        go.name = name;
        GameSave.instance.Replay(go);
        // A close-up brings the back button with it.
        if (parent == pageRoot)
        {
            BackToMain.SetActive(true);
        }
        return go;
    }

    public static void DestoryMains()
    {
        for (int i = 0; i < mainRoot.childCount; i++)
        {
            Destroy(mainRoot.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Back to the main: pages after VagueMain destroyed (or hidden), backdrop, back button and
    /// secondary panel hidden, the main shown again.
    /// </summary>
    public static void UnLoadScenes(bool destory)
    {
        for (int i = 1; i < pageRoot.childCount; i++)
        {
            GameObject page = pageRoot.GetChild(i).gameObject;
            if (destory)
            {
                Destroy(page);
            }
            else
            {
                page.SetActive(false);
            }
        }
        pageRoot.GetChild(0).gameObject.SetActive(false);
        instance.BackToMain.SetActive(false);
        if (instance.closeSecondary != null)
        {
            instance.closeSecondary.gameObject.SetActive(false);
        }
        if (instance.closeSecondaryBG != null)
        {
            instance.closeSecondaryBG.gameObject.SetActive(false);
        }
        for (int i = 0; i < mainRoot.childCount; i++)
        {
            mainRoot.GetChild(i).gameObject.SetActive(true);
        }
    }

    public static void UnLoadUsingTools(bool destory)
    {
        for (int i = 0; i < instance.usingRoot.childCount; i++)
        {
            GameObject go = instance.usingRoot.GetChild(i).gameObject;
            if (destory)
            {
                Destroy(go);
            }
            else
            {
                go.SetActive(false);
            }
        }
        instance.usingRoot.gameObject.SetActive(false);
    }
}
