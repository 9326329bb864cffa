/*
 * Opens a page or a main scene on click once the selected tool and required steps allow it.
 * LoadScene hides every page child but the first and records Step_Add. It then either swaps in a
 * main under mainRoot with a quick fade, or loads a page under pageRoot. The page is revealed by
 * zooming out from the clicked object or through FadeTrs_Show, which fades the whole child tree
 * in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class ClickToLoad : MonoBehaviour, IPointerClickHandler
{
    private static GameObject _vaguePicture;

    /// <summary>
    /// Found lazily as the VagueMain child of pageRoot on first use and cached in a static, so
    /// every instance shares it.
    /// </summary>
    public static GameObject vaguePicture
    {
        get
        {
            if (_vaguePicture == null)
            {
                _vaguePicture = PanelManager.pageRoot.Find("VagueMain").gameObject;
            }
            return _vaguePicture;
        }

        set
        {
            _vaguePicture = value;
        }
    }

    public string FolderName = string.Empty;

    public string LoadAssetName = string.Empty;

    public string usingName;

    public bool IsMain;

    public bool doScale;

    public List<string> Step_Need;

    public string Step_Add;

    public Sprite vagueMain;

    public void OnPointerClick(PointerEventData eventData)
    {
        LoadScene();
    }

    public void LoadScene()
    {
        // A set usingName makes the load depend on the selected tool matching it.
        if (usingName != string.Empty)
        {
            if (Tools.GetUsingName() != usingName)
            {
                return;
            }
        }

       if (Step_Need.Count > 0)
        {
            if (!Steps.CheckStep(Step_Need))
            {
                return;
            }
        }

        // Starting at 1 keeps child 0 of pageRoot visible; with four children, children 1 to 3 are
        // hidden.
        for (int j = 1; j < PanelManager.pageRoot.childCount; j++)
        {
            PanelManager.pageRoot.GetChild(j).gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(Step_Add))
        {
            Steps.AddStep(Step_Add);
        }

        SoundsManager.PlaySound_LoadPanel();


        GameObject m;

        // Raycasts on this image stay off until OnDisable turns them back on, so the button cannot
        // start a second load meanwhile. A loaded main with the same name is reused; otherwise
        // every main is destroyed before the new one loads.
        if (IsMain)
        {
            GetComponent<Image>().raycastTarget = false;
            PanelManager.UnLoadScenes(true);

            if (PanelManager.mainRoot.Find(LoadAssetName) == null)
            {
                PanelManager.DestoryMains();
                m = PanelManager.GetInstance().Load(FolderName, LoadAssetName, PanelManager.mainRoot);
            }
            else
            {
                m = PanelManager.mainRoot.Find(LoadAssetName).gameObject;
            }

            Image[] ims = m.GetComponentsInChildren<Image>();

            foreach (var im in ims)
            {
                Color color = im.color;
                im.color = new Color(color.r, color.g, color.b, 0);
                im.DOFade(1, 0.2f).SetEase(Ease.InOutQuart);
            }

        }
        else
        {
            PanelManager.mainRoot.GetChild(0).gameObject.SetActive(false);
            m = PanelManager.GetInstance().Load(FolderName, LoadAssetName, PanelManager.pageRoot);

            // The page and BackToMain both start at this object's position with zero scale. They
            // move to BackToMain's old position in 0.4 seconds and grow to full size in 0.8, while
            // the backdrop fades in. vagueMain replaces the backdrop sprite only when it is set
            // and different.
            if (doScale)
            {
                GameObject backToMain = PanelManager.GetInstance().BackToMain;
                Vector3 mainPos = backToMain.transform.position;

                vaguePicture.SetActive(true);
                Image vague = vaguePicture.GetComponent<Image>();
                if (vagueMain != null && (vague.sprite != vagueMain))
                {
                    vague.sprite = vagueMain;
                }

                Image backIm = backToMain.GetComponent<Image>();

                vague.DOFade(1, 0.6f);

                Image bgm = m.GetComponent<Image>();
                if (bgm != null)
                {
                    bgm.color = Color.clear;
                    bgm.DOColor(Color.white, 0.8f);
                }

                if (backIm != null)
                {
                    backIm.color = Color.clear;
                    backIm.DOColor(Color.white, 0.6f);
                }

                m.transform.position = transform.position;
                backToMain.transform.position = transform.position;

                m.transform.DOMove(mainPos, 0.4f);
                backToMain.transform.DOMove(mainPos, 0.4f);
                m.transform.localScale = new Vector3(0, 0, m.transform.position.z);
                backToMain.transform.localScale = new Vector3(0, 0, m.transform.position.z);
                m.transform.DOScale(1, 0.8f);
                backToMain.transform.DOScale(1, 0.8f);
            }
            else
            {
                FadeTrs_Show(m.transform, true);
            }
        }
    }

    /// <summary>
    /// 显示隐藏子物体
    /// </summary>
    /// <param name="tr">对象</param>
    /// <param name="active">是否显示</param>
    public static void FadeTrs_Show(Transform tr, bool active)
    {
        if (!tr.gameObject.activeInHierarchy)
        {
            return;
        }

        // Each graphic is set to alpha 0 and fades back to its own alpha over 0.4 seconds. OnKill,
        // which DOTween also runs when a tween completes, then sets the active state and restores
        // the colour. An object without a graphic gets a scale-Z tween to 1 that only provides the
        // same timing.
        MaskableGraphic ima = tr.GetComponent<MaskableGraphic>();
        ima.DOKill();

        if (ima != null)
        {
            Color rawColor = ima.color;
            ima.color = new Color(rawColor.r, rawColor.g, rawColor.b, 0);
            ima.DOFade(rawColor.a, 0.4f).OnKill(() =>
            {
                if (tr != null)
                {
                    tr.gameObject.SetActive(active);
                    ima.color = rawColor;
                }
            });
        }
        else
        {
            tr.DOScaleZ(1, 0.4f).OnKill(() =>
            {
                if (tr != null)
                {
                    tr.gameObject.SetActive(active);
                }
            });
        }

        // Children are always faded in with active true, whatever was passed for this object.
        if (tr.childCount > 0)
        {
            for (int i = 0; i < tr.childCount; i++)
            {
                 FadeTrs_Show(tr.GetChild(i), true);
            }
        }
    }

    /// <summary>
    /// Restores the raycast target that the main-scene branch turns off.
    /// </summary>
    private void OnDisable()
    {
        GetComponent<Image>().raycastTarget = true;
    }
}
