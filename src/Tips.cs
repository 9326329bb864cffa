/*
 * Drives a hint viewer and the shop that unlocks hints for the current GameStart.level. A click on
 * this object's own Button always opens the shop first. From there, the shop's coin button or the
 * "check" button of an owned pack opens the paged hint panel, and its Next button unlocks each
 * further page through CheckPermission, spending 5 Counts when the page isn't already owned.
 * Unlock state lives in PlayerPrefs keys, where a stored 6 grants access, and the static shop
 * Transform is shared by every Tips instance. Panels are loaded once through PanelManager and then
 * shown and hidden with DOTween scale tweens.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    /// <summary>
    /// Built on the first ShowTipsPanel call; the button, image and text fields below are cached
    /// from it at the same time.
    /// </summary>
    private GameObject tipsPanel;
    private GameObject panel;
    private GameObject btn_Last,btn_Next, btn_Close;
    private Image ima_Tips;
    private Text  text_Tips, text_TipsPage;
    /// <summary>
    /// Static, so every Tips instance sees whichever shop was opened last; ShowTipsPanel uses it to
    /// shrink an open shop before the hints appear.
    /// </summary>
    private static Transform shop;//购买道具panel
    /// <summary>
    /// Zero-based page index. The sprite path uses it as is, while the text key and the page label
    /// use it plus one.
    /// </summary>
    int activeTipsID;
    int totalPage;

    private void Start()
    {
        // Needs a Button on the same GameObject; the listener is added once per Start.
        this.GetComponent<Button>().onClick.AddListener(() =>
        {
            ClickTheTipsButton();
        });
    }

    public void  ClickTheTipsButton()
    {
        SoundsManager.PlaySound_Bubble();

        ShowBuyTipsPanel();
    }

    private void ShowTipsPanel()
    {
        // Each opening restarts at the first page, so earlier navigation is not kept.
        totalPage = GetTotalPage();
        activeTipsID = 0;

        // Passing true also deactivates shopRoot once the shop has shrunk.
        if (shop != null && shop.gameObject.activeInHierarchy)
        {
            CloseShop(true);
        }

        // Only the first call loads and wires the panel, so later openings reuse the cached
        // references without adding the click listeners again.
        if (tipsPanel == null)
        {
            tipsPanel = PanelManager.GetInstance().Load(string.Empty, "TipsPanel", PanelManager.GetInstance().tipsRoot);
            btn_Last = tipsPanel.transform.Find("Last").gameObject;
            btn_Next = tipsPanel.transform.Find("Next").gameObject;
            btn_Close = tipsPanel.transform.Find("Close").gameObject;
                    
            ima_Tips = tipsPanel.transform.Find("TipsPic").GetComponent<Image>();
            text_Tips = tipsPanel.transform.Find("TipsText/ViewPort/Text").GetComponent<Text>();
            text_TipsPage = tipsPanel.transform.Find("PageText").GetComponent<Text>();

            text_Tips.font = Resources.Load<Font>("AaWanWan");
                
            btn_Last.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickLastTipsButton();
            });
            btn_Next.GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickNextTipsButton();
            });
            btn_Close.GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseTipsPanel();
            });
        }
        
        // Hides Last on page 0, and hides Next when that page is also the level's last page.
        ShowAndHideNextLast();
        
        if (ima_Tips.sprite == null)
        {
            ima_Tips.sprite = Resources.Load<Sprite>("Tips" + GameStart.level + "/T" + activeTipsID);
        }

        if (text_Tips.text == string.Empty)
        {
            // TipsInfo combines the level, the one-based page number and the system language; its
            // total is the lookup key into ReadXml.tipsAll.
            string total = new TipsInfo(GameStart.level, activeTipsID + 1, Application.systemLanguage).total;
            if (ReadXml.tipsAll.ContainsKey(total))
            {
                text_Tips.text = ReadXml.tipsAll[total];
            }
            else
            {
                Debug.Log("not exist key");
            }
        }

        // Sets the sprite, text and page label for page 0; for example, on level 2 the label reads
        // "1/34".
        UpdateTipsContent();

        // Refreshes every coin label, since reaching this point can follow a 5-coin spend in
        // CheckPermission.
        UIDO.UpdateGoldText();

        // tipsRoot must be active for the panel to show; the panel then grows from zero to full
        // size over 0.6 s with an overshoot.
        PanelManager.GetInstance().tipsRoot.gameObject.SetActive(true);
        tipsPanel.transform.localScale = Vector3.zero;
        tipsPanel.transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);
    }

    private void CloseTipsPanel()
    {
        if (tipsPanel != null)
        {
            // OnKill fires whether the 0.4 s shrink completes or is killed, so tipsRoot is
            // deactivated in either case.
            tipsPanel.transform.DOScale(0, 0.4f).OnKill(() =>
            {
                PanelManager.GetInstance().tipsRoot.gameObject.SetActive(false);
            }).SetEase(Ease.InBack);
        }
    }

    void ClickNextTipsButton()
    {
       
        // Asks for the next page and may spend 5 Counts to unlock it; the index moves only when
        // this succeeds.
        if (CheckPermission(activeTipsID+1))
        {
            activeTipsID++;
            UpdateTipsContent();
        }
        else
        {
            // On refusal, the hint panel shrinks away and the shop opens in its place.
            CloseTipsPanel();
            ShowBuyTipsPanel();
        }
        
        // Runs on both branches; after a refusal the index is unchanged, so the buttons stay as
        // they were.
        ShowAndHideNextLast();
    }

    /// <summary>
    /// Pages per level: 1→10, 2→34, 3→18, 4→33, and any other level falls back to 10.
    /// </summary>
    int GetTotalPage()
    {
        if (GameStart.level == 1)
        {
            return 10;
        }
        else if (GameStart.level == 2)
        {
            return 34;
        }
        else if (GameStart.level == 3)
        {
            return 18;
        }
        else if (GameStart.level == 4)
        {
            return 33;
        }
        
        return 10;
    }
    
    void ClickLastTipsButton()
    {
        // There is no lower bound here; going below 0 is prevented only by ShowAndHideNextLast
        // hiding Last on the first page.
        activeTipsID--;
        UpdateTipsContent();
        ShowAndHideNextLast();
    }

    void UpdateTipsContent()
    {
        // For example, level 2 with activeTipsID 3 loads "Tips2/T3", while the text key below is
        // built for page 4.
        ima_Tips.sprite = Resources.Load<Sprite>("Tips" + GameStart.level + "/T" + activeTipsID);

        string total = new TipsInfo(GameStart.level,activeTipsID + 1, Application.systemLanguage).total;
            if (ReadXml.tipsAll.ContainsKey(total))
            {
                text_Tips.text = ReadXml.tipsAll[total];
            }
            else
            {
                // When the key is missing, the previous page's text stays on screen.
                Debug.Log("not exist key__"+total);
            }
        
        // For example, activeTipsID 9 with totalPage 10 shows "10/10".
        text_TipsPage.text = (activeTipsID + 1)+"/"+totalPage;
    }
    
    void ShowAndHideNextLast()
    {
        if (activeTipsID == 0)
        {
            btn_Last.SetActive(false);
        }
        else
        {
            btn_Last.SetActive(true);
        }

        if (activeTipsID == totalPage-1)
        {
            btn_Next.SetActive(false);
        }
        else
        {
            btn_Next.SetActive(true);
        }
    }
    
    /// <summary>
    /// Grants access when either the page key "TipsG{level}T{id}" or the level key "TipsG{level}"
    /// holds 6. Otherwise, with at least 5 Counts, it deducts 5, stores 6 under the page key, saves
    /// that key through SaveBuy and refreshes the labels. For example, 7 Counts become 2 and the
    /// call returns true; with 4 Counts nothing changes and it returns false.
    /// </summary>
    bool CheckPermission(int id)
    {
        string key = "TipsG" + GameStart.level + "T" + id;

        if (PlayerPrefs.GetInt(key) == 6 || PlayerPrefs.GetInt("TipsG" + GameStart.level) == 6)
        {
            return true;
        }
        else
        {
            if (PlayerPrefs.GetInt("Counts") >= 5)
            {
                PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") - 5);

                PlayerPrefs.SetInt(key, 6);
                
                SaveBuy.instance.Save(key);

                UIDO.UpdateGoldText();
                return true;
            }
        }

        return false;
    }

    #region ToBuy

    /// <summary>
    /// Each opening looks for the shop under shopRoot and loads and wires it only if it is absent.
    /// WatchOrBuy then rebinds the three purchase buttons every time.
    /// </summary>
    void ShowBuyTipsPanel()
    {
        SoundsManager.PlaySound_OpenTool();
        
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(true);
        
        shop = PanelManager.GetInstance().shopRoot.Find("TipsShop");
        
        if (shop == null)
        {
            // The text and listener setup below runs once for each newly loaded shop.
            shop = PanelManager.GetInstance().Load(string.Empty, "TipsShop", PanelManager.GetInstance().shopRoot).transform;

            //----------文字
            Text buy = shop.Find("Panel/Image_zuo/FreeTipsBtn/FreeTipsT").GetComponent<Text>();
            
            buy.text = Language.GetPurchaseText();
            
            //------购买
            shop.Find("Panel/Image_zuo/FreeTipsBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseProcess.BuyGolds();

                CloseShop(true);
            });
            
            //-------获取
            shop.Find("Panel/Image_zuo/GetTipsWithCoins").GetComponent<Button>().onClick.AddListener(() =>
            {
                // On success the hint panel opens, restarting at its first page.
                if (CheckPermission(activeTipsID))
                {
                    ShowTipsPanel();
                }
                else
                {
                    // With the switch open, the shop shrinks while shopRoot stays active behind
                    // the gold panel; otherwise a "not enough" message types out and then fades.
                    if (PJSwitch.switchOpen)
                    {
                        CloseShop(false);//不关闭panel
                        GetCreateGold.instance.ShowCreateGoldPanel();
                    }
                    else
                    {
                        Text text = shop.Find("Panel/NotEnought").GetComponent<Text>();
                        // Kills any running type/fade so repeated taps restart the message rather
                        // than stacking tweens; the fade follows only a typing that completes.
                        text.DOKill();
                        // Restores full alpha, because a previous fade leaves the text
                        // transparent.
                        text.color = Color.white;
                        // Types the message over 1 s, then fades it out over 1 s. OnKill clears
                        // the text whether that fade ends normally or is killed.
                        text.DOText(Language.GetEachTipsText(), 1).OnComplete(() =>
                        {
                            text.DOFade(0, 1).OnKill(() =>
                            {
                                text.text = string.Empty;
                            });
                        });
                    }
                }
            });
            
            shop.Find("Panel/Image_zuo/GetTipsWithCoins/Text").GetComponent<Text>().text = Language.WatchTipsWithCoins();
            
            shop.Find("Panel/Image_you/BuyAllTips/BottomIma/AllTipsT").GetComponent<Text>().text = Language.GetAllTips();
            
            shop.Find("Panel/Image_you/BuyLevelTips/BottomIma/LevelTipsT").GetComponent<Text>().text = Language.GetNowTips();
            
            shop.Find("Panel/Image_you/BuyOtherTips/BottomIma/OtherTipsT").GetComponent<Text>().text = Language.GetOtherTips();
            
            shop.Find("Panel/ShopClose").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseShop(true);
            });
        }
        
        // The coroutine returns after its first yield, so the button rebinding happens a frame
        // after the shop is shown.
        StartCoroutine(WatchOrBuy());
        
        shop.gameObject.SetActive(true);
        // Each show starts from zero scale, whatever CloseShop left behind.
        shop.localScale = Vector3.zero;
        shop.DOScale(1, 0.8f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Passing false keeps shopRoot active for a panel shown over it. After the 0.3 s shrink, or if
    /// the tween is killed, the shop is deactivated and reset to full scale.
    /// </summary>
    private void  CloseShop(bool closeShopPanel)
    {
        
        shop.DOScale(0, 0.3f).OnKill(() =>
        {
            if (closeShopPanel)
            {
                PanelManager.GetInstance().shopRoot.gameObject.SetActive(false);
            }
            shop.gameObject.SetActive(false);
            shop.localScale = Vector3.one;
        });
    }
    
    IEnumerator WatchOrBuy()
    {
        // Yields once, so the lookups below run on the next frame, after ShowBuyTipsPanel has
        // activated the shop.
        yield return null;
        
        Transform _all = shop.Find("Panel/Image_you/BuyAllTips/BuyBtn");
        Transform _level = shop.Find("Panel/Image_you/BuyLevelTips/BuyBtn");
        Transform _other = shop.Find("Panel/Image_you/BuyOtherTips/BuyBtn");
        
        // This runs on every shop opening. Without clearing, each opening would add another
        // handler, and a single click would fire several purchases.
        _all.GetComponent<Button>().onClick.RemoveAllListeners();
        _level.GetComponent<Button>().onClick.RemoveAllListeners();
        _other.GetComponent<Button>().onClick.RemoveAllListeners();

        
        // Each of the three buttons follows the same pattern: an owned pack (stored 6) shows the
        // check text and opens its hints, otherwise the button shows a price and buys.
        if (PlayerPrefs.GetInt("AllTipsGet") == 6)
        {
            _all.Find("Text").GetComponent<Text>().text = Language.GetCheckText();
            _all.GetComponent<Button>().onClick.AddListener(ShowTipsPanel);
        }
        else
        {
            _all.Find("Text").GetComponent<Text>().text = Language.GetPurchaseText() + PurchaseManager.GetAllTipsPrice();
            _all.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseProcess.BuyAllTips();
                CloseShop(true);
            });
        }
           
        
        // CheckPermission also treats this level key as unlocking every page of the level.
        if (PlayerPrefs.GetInt("TipsG" + GameStart.level) == 6)
        {
            _level.Find("Text").GetComponent<Text>().text = Language.GetCheckText();
            _level.GetComponent<Button>().onClick.AddListener(ShowTipsPanel);
        }
        else
        {
            _level.Find("Text").GetComponent<Text>().text = Language.GetPurchaseText() +PurchaseManager.GetLevelTipsPrice(GameStart.level);
            _level.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseProcess.BuyLevelTips(GameStart.level);
                CloseShop(true);
            });
        }
            
        
        // When owned, each click hides the shop (shopRoot stays active) and instantiates a new
        // TipsPanel2 under tipsRoot.
        if (PlayerPrefs.GetInt("OtherTips") == 6)
        {
            _other.Find("Text").GetComponent<Text>().text = Language.GetCheckText();
            _other.GetComponent<Button>().onClick.AddListener(()=>
            {
                shop.gameObject.SetActive(false);
                PanelManager.GetInstance().tipsRoot.gameObject.SetActive(true);
                
                Object.Instantiate(Resources.Load<GameObject>("TipsPanel2"),PanelManager.GetInstance().tipsRoot);
            });
        }
        else
        {
            _other.Find("Text").GetComponent<Text>().text = Language.GetPurchaseText() + PurchaseManager.GetOtherPrice();
            _other.GetComponent<Button>().onClick.AddListener(() =>
            {
                PurchaseProcess.BuyOtherTips();
                CloseShop(true);
            });
        }
    }
    #endregion
}
