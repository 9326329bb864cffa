/*
 * Slides a menu panel in and out with a turning gear; clicks toggle it and the
 * EachSecondsDo.DoSeconds3_NotDoing event hides it. The rotating flag blocks a new toggle until
 * the current slide ends, and show decides which way the next click goes. Start records the shown
 * position, wires the ADS, Menu and shop buttons, and subscribes HideUI, which OnDestroy removes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToShowUI : MonoBehaviour,IPointerClickHandler
{
    public Transform ts;
    public Transform pHide;
    Vector3 pShow;
    Vector3 pShow2;
    /// <summary>
    /// Starts true because the panel's position at Start is taken as the shown one.
    /// </summary>
    bool show = true;

    GameObject mask;

    bool rotating;

    private void Start()
    {
        pShow = ts.position;
        mask= transform.Find("Mask").gameObject;

        transform.Find("Mask/Things/ADS").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=> {

            PurchaseProcess.BuyAD();
            SoundsManager.PlaySound_Bubble();
        });

        transform.Find("Mask/Things/Menu").gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {

            GetComponent<UIDO>().BackToMenu();
            SoundsManager.PlaySound_Bubble();
        });

        Transform shopButton = transform.Find("Mask/Things/ShopButton/ShopButton");
        shopButton.gameObject.AddComponent<GetCreateGold>();
        shopButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {

            shopButton.GetComponent<GetCreateGold>().ShowCreateGoldPanel();
        });

        EachSecondsDo.DoSeconds3_NotDoing += HideUI;
    }

    private void OnDestroy()
    {
        EachSecondsDo.DoSeconds3_NotDoing -= HideUI;
    }

    public void ShowUI()
    {
        if (rotating)
        {
            return;
        }
        else
        {
            rotating = true;
        }

        // The mask appears before the slide in, while HideUI hides it only after the slide out
        // ends.
        mask.SetActive(true);
        transform.Find("Gear").DORotate(new Vector3(0, 0, 0), 0.6f).SetEase(Ease.OutBack);
        GetComponent<UnityEngine.UI.Image>().raycastTarget = false;

        // OnKill also fires when the tween completes, clearing rotating so the next toggle can
        // run.
        ts.DOMoveX(pShow.x, 0.6f).SetEase(Ease.OutBack).OnKill(() =>
        {
            rotating = false;
        });

        show = true;
    }


    public void HideUI()
    {
        if (rotating)
        {
            return;
        }
        else
        {
            rotating = true;
        }


        transform.Find("Gear").DORotate(new Vector3(0, 0, 180), 0.6f).SetEase(Ease.InBack);

        ts.DOMoveX(pHide.position.x, 0.6f).SetEase(Ease.InBack).OnKill(()=> {
            rotating = false;
            mask.SetActive(false);
        });

        show = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (show)
        {
            HideUI();
        }
        else
        {
            ShowUI();
        }

        SoundsManager.PlaySound_Key();
    }

}
