/*
 * Runs the main menu: Start wires the Play and ad buttons, records the system language and starts
 * a coroutine that adds a more-games panel once remote info arrives. Both the Play button and the
 * keys in Update open a level through PlayGame, which resets two per-second callbacks, stores the
 * level in GameStart and loads scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour {

    public Transform SM;
    public Transform Close;
    public Transform P1;
    public Transform P2;
    public Transform P3;
    /// <summary>
    /// Set in Start, so it stays null until this component has started, and a later Menu overwrites
    /// it.
    /// </summary>
    public static Menu instance;
    public GameObject unLockText;
    public GameObject blackBG;
    void Start() {
        instance = this;
        SM.Find("Play").GetComponent<Button>().onClick.AddListener(() => { ClickPlay(); });
        SM.Find("StairR/ADS").GetComponent<Button>().onClick.AddListener(() => { PurchaseProcess.BuyAD(); });

            ShowMoreNewGames();
        Language.sl = Application.systemLanguage;
    }

    public static void PlayGame(int level)
    {
        // Static fields outlive scene loads, so both callbacks are reset to no-op delegates here
        // to drop handlers assigned earlier.
        EachSecondsDo.DoSeconds3_NotDoing = () => { };
        EachSecondsDo.DoSeconds75 = () => { };
        SoundsManager.PlaySound_Pick();
        GameStart.level = level;
        SceneManager.LoadScene(1);
    }
    void ShowUnLockText(int level) {
        unLockText.SetActive(true);
        var btn = unLockText.transform.Find("Buy").GetComponent<Button>();
        // Clearing first keeps repeated calls from stacking purchase handlers; a level other than
        // 2, 3 or 4 leaves Buy with no handler.
        btn.onClick.RemoveAllListeners();
        if (level == 2)
        {
            btn.onClick.AddListener(() =>
            {
                PurchaseProcess.BuyLevels(2);
                unLockText.SetActive(false);
            });
        }
        else if (level == 3)
        {
            btn.onClick.AddListener(() =>
            {
                PurchaseProcess.BuyLevels(3);
                unLockText.SetActive(false);
            });
        }
        else if (level == 4)
        {
            btn.onClick.AddListener(() =>
            {
                PurchaseProcess.BuyLevels(4);
                unLockText.SetActive(false);
            });
        }
    }

    public void ClickPlay() {
            PlayGame(1);
    }
    /// <summary>
    /// Keys A to E open levels 1 to 5 and F opens level 6; the checks are exclusive, so at most one
    /// level starts per frame.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.A)){
            PlayGame(1);
        }
        else if (Input.GetKeyDown(KeyCode.B)) {
            PlayGame(2);
        }
        else if (Input.GetKeyDown(KeyCode.C))
        {
            PlayGame(3);
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            PlayGame(4);
        }
        else if (Input.GetKeyDown(KeyCode.F))
        {
            PlayGame(6);
        }
        else if (Input.GetKeyDown(KeyCode.E))
        {
            PlayGame(5);
        }
    }

    public void ShowMoreNewGames(){
        StartCoroutine(WaitForInfo());
    }

    IEnumerator WaitForInfo(){
        // Yielding GetInfo's result makes this coroutine wait for it, so urls is read only
        // afterwards.
        yield return GetMoreGameInfo.instance.GetInfo();
        if (GetMoreGameInfo.urls != null && GetMoreGameInfo.urls.Length > 0){
            // Passing false for worldPositionStays keeps the prefab's own local layout under the
            // panel.
            Instantiate(Resources.Load<GameObject>("MoreGamePanel"), GameObject.Find("/Canvas/Panel").transform, false);
        }
    }
}
