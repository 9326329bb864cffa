/*
 * Collects handlers for UI buttons along with static helpers that other scripts call. A static
 * list of Text labels shows the PlayerPrefs "Counts" value as "X" followed by the number. Each
 * UIDO on an object named CountText registers its label at Start, and code that changes Counts
 * calls UpdateGoldText to refresh every label. Other members open store pages, reward a review
 * once, wipe saved data while keeping Counts and purchases, scale panels in or hide them, and move
 * between levels and scenes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIDO : MonoBehaviour
{
    /// <summary>
    /// Entries are never removed; UpdateGoldText skips labels that have been destroyed.
    /// </summary>
    public static List<Text> GoldTextAll = new List<Text>();

    public static string pjAddress = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID";
    
    public static string moreGameAddress  = "https://itunes.apple.com/cn/developer/example-developer/idYOUR_DEVELOPER_ID";

    // Use this for initialization
    void Start()
    {
        // Only an object with exactly this name registers its label.
        if (gameObject.name == "CountText")
        {
            AddGoldText(transform);
        }
    }

    public void  CloseTips()
    {
        PanelManager.GetInstance().tipsRoot.gameObject.SetActive(false);
    }
    public void CloseUsing()
    {
        CloseUse();
    }
    
    /// <summary>
    /// Static so other scripts can end tool use without an instance; it clears Tools first, then
    /// unloads the tool panels.
    /// </summary>
    public static void CloseUse()
    {
        Tools.instance.UnUsingTools();
        
        PanelManager.UnLoadUsingTools(false);
    }

    public void MoreGame()
    {
        ToMoreGame();
    }
    
    public static void ToMoreGame()
    {
        Application.OpenURL(moreGameAddress);
    }

    /// <summary>
    /// Adds 5 Counts only while the switch is open and "HavePJ" is not yet 6. "HavePJ" is then set
    /// to 6 regardless of the switch, so every later call gives no bonus.
    /// </summary>
    public static void ToPJ()
    {
        if (PJSwitch.switchOpen && PlayerPrefs.GetInt("HavePJ") != 6)
        {
            PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 5);
        }

        Application.OpenURL(pjAddress);

        PlayerPrefs.SetInt("HavePJ", 6);
        if (SaveBuy.instance != null)
        {
            SaveBuy.instance.Save("HavePJ");
        }

        UpdateGoldText();
    }
    
    public void PJ()
    {
        ToPJ();
    }

    public void BackToMain(bool destory)
    {
        PanelManager.UnLoadScenes(destory);
        SoundsManager.PlaySound_Back();
    }

    public void CloseMyself()
    {
        Destroy(gameObject);
    }

    public static void AddGoldText(Transform t)
    {
        GoldTextAll.Add(t.GetComponent<Text>());
        UpdateGoldText();
    }

    /// <summary>
    /// For example, with 12 Counts every registered label reads "X12".
    /// </summary>
    public static void UpdateGoldText()
    {
        foreach (Text g in GoldTextAll)
        {
            if(g.IsDestroyed()) continue;
            if (g == null) continue;

            g.text = "X" + PlayerPrefs.GetInt("Counts");
        }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// When the object has children, each child scales in from zero on its own; otherwise the
    /// object itself scales in.
    /// </summary>
    public void ShowByScale(GameObject go)
    {
        SoundsManager.PlaySound_OpenTool();
        go.SetActive(true);
        if (go.transform.childCount > 0)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                child.localScale = Vector3.zero;
                child.DOScale(1, 0.6f).SetEase(Ease.OutBack);
            }
        }
        else
        {
            go.transform.localScale = Vector3.zero;
            go.transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);
        }
    }
    
    /// <summary>
    /// The argument is the number of levels to climb before hiding, from 0 (self) to 4; any other
    /// value hides nothing, though the sound still plays.
    /// </summary>
    public void  CloseParent(int parent)
    {
        SoundsManager.PlaySound_Bubble();
        switch (parent)
        {
            case 0:
                transform.gameObject.SetActive(false);
                break;
            case 1:
                transform.parent.gameObject.SetActive(false);
                break;
            case 2:
                transform.parent.parent.gameObject.SetActive(false);
                break;
            case 3:
                transform.parent.parent.parent.gameObject.SetActive(false);
                break;
            case 4:
                transform.parent.parent.parent.parent.gameObject.SetActive(false);
                break;
        }
    }


    public void  PlayGame(int level)
    {
        Menu.PlayGame(level);
    }

    public void OpenHttp(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Purchased keys are read before DeleteAll, because they could not be read after it. Counts is
    /// saved and restored, steps are cleared, and each purchase key is set back to 6. Finally scene
    /// 0 is loaded unless it is already active.
    /// </summary>
    public void ClearData()
    {
        string[] clears = SaveBuy.instance.GetBuys();

        int p = PlayerPrefs.GetInt("Counts");//保存

        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("Counts", p);//恢复

        Steps.ClearSteps(); //删除步骤

        foreach (var c in clears)
        {
            Debug.Log(c);
            PlayerPrefs.SetInt(c, 6);
        }

        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            SceneManager.LoadScene(0);
        }
    }

    public void ShowClearDataPanel()
    {
        // Parented under /Canvas/Panel with worldPositionStays false, so the prefab keeps its
        // local layout; it then scales in over 0.2 s.
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("ClearDataPanel"),
            GameObject.Find("/Canvas/Panel").transform, false);
        go.transform.localScale = Vector3.zero;
        go.transform.DOScale(1, 0.2f).SetEase(Ease.OutBack);
    }

    public void WatchUnityAD()
    {
        // Passing 2 routes the result to the handler that pays 5 coins or a random 2 to 4.
        UnityAD.instance.ShowRewardedAd(2);
    }

    public void ShowAboutMe()
    {
        Creator.New("AboutMe");
    }

    /// <summary>
    /// Stores 6 under the current level's key and saves the next level number under "GameStart"
    /// before loading that level.
    /// </summary>
    public void NextLevel()
    {
        PlayerPrefs.SetInt("Level" + GameStart.level, 6);
        PlayerPrefs.SetInt("GameStart",GameStart.level + 1);
        PlayGame(GameStart.level + 1);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
