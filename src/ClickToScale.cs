/*
 * Opens or closes a panel from a click once the selected tool and a required step allow it.
 * DoThese runs the scale and fade effects on target as chosen. Unless notSecondary is set, it
 * registers target and openTar with PanelManager as the secondary panel to close. It then adds
 * steps and finally toggles closeTar and openTar.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickToScale : MonoBehaviour, IPointerClickHandler
{
    public enum CloseOrOpen
    {
        Close,Open
    }

    public Transform target;
    public Transform closeTar;
    public Transform openTar;

    public float time = 0.4f;
    public Ease easeType = Ease.OutBack;

    /// <summary>
    /// 是大还是小
    /// </summary>
    public CloseOrOpen closeOpen = CloseOrOpen.Open;

    public bool doScale;
    public bool doFade;

    public bool onlyOnce;

    public string usingToolName;

    public string stepNeed;

    public List<string> stepsAdd;

    public bool notSecondary;

    public void OnPointerClick(PointerEventData eventData)
    {
        DoThese();
    }
    private void DoThese()
    {
        if (!string.IsNullOrEmpty(usingToolName))
        {
            if (Tools.GetUsingName() != usingToolName)
            {
                return;
            }
        }

        if (!string.IsNullOrEmpty(stepNeed))
        {
            if (!Steps.CheckStep(stepNeed))
            {
                return;
            }
        }

        if (doScale)
        {
            ScaleTr();
        }

        if (doFade)
        {
            FadeTr();
        }

        if (!notSecondary)
        {
            PanelManager.GetInstance().closeSecondary = target;
            PanelManager.GetInstance().closeSecondaryBG = openTar;
        }

        // onlyOnce stops the image from taking raycasts, so the click cannot fire again.
        if (onlyOnce)
        {
            GetComponent<Image>().raycastTarget = false;
        }

        if (stepsAdd.Count > 0)
        {
            foreach (var item in stepsAdd)
            {
                Steps.AddStep(item);
            }
        }

        if (closeTar != null)
        {
            closeTar.gameObject.SetActive(false);
        }
        if (openTar != null)
        {
            openTar.gameObject.SetActive(true);
        }
    }

    private void ScaleTr()
    {
        target.DOKill();

        // The root EventSystem object is off for the length of the tween, so no input arrives
        // until the OnKill callback turns it back on.
        GameObject eve = GameObject.Find("/EventSystem");

        // Opening grows target from zero at this object's position out to its own placed position;
        // closing shrinks it to zero and then deactivates it.
        if (closeOpen == CloseOrOpen.Open)
        {
            eve.SetActive(false);
            target.localScale = Vector3.zero;
            target.gameObject.SetActive(true);
            Vector3 tarpos = target.transform.position;
            target.transform.position = transform.position;
            target.DOScale(1, time).SetEase(easeType).OnKill(()=> { eve.SetActive(true); });
            target.transform.DOMove(tarpos, time).SetEase(easeType);
        }
        else
        {
            eve.SetActive(false);

            target.DOScale(0, time).SetEase(easeType).OnKill(() =>
            {
                target.gameObject.SetActive(false);
                eve.SetActive(true);
            });
        }
    }

    private void FadeTr()
    {
        // Opening shows target and fades its image from alpha 0 to 1; closing fades it out and
        // only then deactivates it.
        if (closeOpen == CloseOrOpen.Open)
        {
            target.gameObject.SetActive(true);
            Image im = target.GetComponent<Image>();
            im.color = new Color(im.color.r, im.color.g, im.color.b, 0f);
            im.DOFade(1, time);
        }
        else
        {
            target.GetComponent<Image>().DOFade(0, time).OnComplete(() =>
            {
                target.gameObject.SetActive(false);
            }); 
        }
    }
}
