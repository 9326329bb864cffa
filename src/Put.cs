/*
 * Handles a click on a UI spot that changes the scene, optionally with a held tool. The click
 * first has to pass three checks: required steps, a required held tool name, and steps that must
 * not be done yet. It then records steps and save-state changes and hands off to a fade sequence.
 * OnPointerClick does all bookkeeping at once, then calls FirstFade either directly or as the
 * callback of Tools.UseTool. FirstFade fades showTars in and hideTars out, and the end of a fade
 * triggers FinalFade, which runs the follow-up lists once and finally calls HideTars. The shared
 * destory flag decides everywhere whether hidden objects are destroyed or deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//该脚本用于放置道具或者取消道具
//如果有需要放置的道具，将需要放置到其他游戏区域显示的游戏物体进行显示，需要隐藏的进行隐藏
public class Put : MonoBehaviour, IPointerClickHandler
{
    //放置物体
    public List<string> step_Need;
    /// <summary>
    /// If any of these steps is already recorded, the click stops after the sound played at its
    /// start.
    /// </summary>
    public List<string> step_notDo;
    /// <summary>
    /// Name the held tool must have; empty means no tool is needed and the fade starts without
    /// Tools.UseTool.
    /// </summary>
    public string usingName;
    public string step_Add;

    /// <summary>
    /// Duration in seconds of every fade in FirstFade and FinalFade; with willDisappear a shown
    /// object takes twice this before being destroyed.
    /// </summary>
    public float showTime = 1;

    public List<GameObject> showTars;//出现物体
    public List<GameObject> hideTars;//消失物体
    //后续附加部分
    public List<GameObject> finalShowTars;
    public List<GameObject> finalHideTars;

    //先只存储使物体出现和消失的操作
    public List<string> showPaths;
    /// <summary>
    /// These paths, like showPaths, are relative to sceneName under PanelManager.mainRoot, are used
    /// only when sceneName is not empty, and are saved with a "Mains/" prefix added.
    /// </summary>
    public List<string> hidePaths;
    /// <summary>
    /// Full save paths written straight to GameSave without changing any live object.
    /// </summary>
    public List<string> showOtherPath;
    public List<string> hideOtherPath;

    public string sceneName = string.Empty;
    /// <summary>
    /// Name of a child of Tools.ToolRoot whose ClickOnTools.DestoryTool is called on a successful
    /// click.
    /// </summary>
    public string DestoryToolName = string.Empty;

    public bool willDisappear;//会消失
    /// <summary>
    /// Set by the first FinalFade call and never cleared, so the follow-up lists run at most once
    /// per component even though every show or hide tween calls FinalFade.
    /// </summary>
    private bool hasWork;//后续部分物体是否已经显示或者隐藏

    /// <summary>
    /// Chooses for every hidden object, in both the save records and the live scene, between
    /// Destroy with SaveDeletePath and SetActive(false) with SaveSetFalse.
    /// </summary>
    public bool destory;//是否将消失物体删除

    //不允许点击第二次
    public bool onlyOnce = true;
    /// <summary>
    /// When false, changes to sceneName paths and target lists are not written to GameSave;
    /// showOtherPath and hideOtherPath are still saved.
    /// </summary>
    public bool save = true;

    /// <summary>
    /// Played when the held tool does not match usingName.
    /// </summary>
    public AudioClip doorLock;
    public AudioClip doorOpen;

    //点击放置或取道具
    public void OnPointerClick(PointerEventData eventData)
    {
        // The sound plays before any check, so a rejected click still makes it.
        SoundsManager.PlaySound_PutOrDoor();
        //检查持有的道具或者有没有前置步骤
        if (step_Need.Count > 0 && !Steps.CheckStep(step_Need))
        {
            Debug.Log("Step not finish");
            return;
        }
        // A held tool name different from usingName rejects the click with the lock sound.
        if (!string.IsNullOrEmpty(usingName) && Tools.GetUsingName() != usingName)
        {
            if(doorLock != null)
            {
                SoundsManager.PlayAClip(doorLock, 1f);
            }
            return;
        }
        if(step_notDo.Count > 0)
        {
            foreach(string each in step_notDo)
            {
                if (Steps.CheckStep(each))
                {
                    return;
                }
            }
        }
        // Turning off hits on this object's own Image stops later clicks from reaching
        // OnPointerClick.
        if (onlyOnce)
        {
            //不允许再次点击修改
            GetComponent<Image>().raycastTarget = false;
        }
        if(doorOpen != null)
        {
            SoundsManager.PlayAClip(doorOpen, 1f);
        }
        if (!string.IsNullOrEmpty(step_Add))
        {
            Steps.AddStep(step_Add);
        }
        //另一个存档路径
        if (showOtherPath.Count > 0)
        {
            foreach (string other in showOtherPath)
            {
                GameSave.instance.SaveOpenPath(other);
                Debug.Log(other);
            }
        }
        if (hideOtherPath.Count > 0)
        {
            foreach (string otherh in hideOtherPath)
            {
                GameSave.instance.SaveSetFalse(otherh);
            }
        }
        //摧毁开关
        if (!string.IsNullOrEmpty(DestoryToolName))
        {
            // Looked up by name among the children of Tools.ToolRoot; a missing tool is only
            // logged.
            Transform SwitchTool = Tools.ToolRoot.Find(DestoryToolName);
            if (SwitchTool != null)
            {
                SwitchTool.GetComponent<ClickOnTools>().DestoryTool();
            }
            else
            {
                Debug.Log("nullTool");
            }
        }
        // These path changes happen at once, before any fade, while the target lists below only
        // change when their tweens finish.
        if (!string.IsNullOrEmpty(sceneName))
        {
            if (showPaths.Count > 0)
            {
                foreach (string show in showPaths)
                {
                    // Example: sceneName "Hall" and show "Door/Open" finds Hall/Door/Open under
                    // mainRoot and saves Mains/Hall/Door/Open.
                    Transform showtran = PanelManager.mainRoot.Find(sceneName + "/" + show);
                    showtran.gameObject.SetActive(true);
                    if (save)
                    {
                        GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + show);
                    }
                }
            }
            if (hidePaths.Count > 0)
            {
                foreach (string hide in hidePaths)
                {
                    // With destory the object is removed and saved as deleted; otherwise it is
                    // deactivated and saved as set false.
                    if (destory)
                    {
                        Destroy(PanelManager.mainRoot.Find(sceneName + "/" + hide).gameObject);
                        if (save)
                        {
                            GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + hide);
                        }
                    }
                    else
                    {
                        PanelManager.mainRoot.Find(sceneName + "/" + hide).gameObject.SetActive(false);
                        if (save)
                        {
                            GameSave.instance.SaveSetFalse("Mains/" + sceneName + "/" + hide);
                        }
                    }
                }
            }
        }
        //存储场景中物体变化
        if (save)
        {
            // With willDisappear, showTars are not recorded as open, since FirstFade fades them
            // back out and destroys them after showing.
            if (!willDisappear)
            {
                foreach (var i in showTars)
                {
                    if (i != null)
                    {
                        // Saved now, before FirstFade shows them, so the save holds the end state
                        // of the sequence.
                        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(i.transform));
                    }
                }
            }
            foreach (var h in hideTars)
            {
                if (h != null)
                {
                    if (destory)
                    {
                        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(h.transform));
                    }
                    else
                    {
                        GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(h.transform));
                    }
                }
            }
            // Final lists are saved at once, though they only change later, once FinalFade runs.
            foreach (var i in finalShowTars)
            {
                if (i != null)
                {
                    GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(i.transform));
                }
            }
            foreach (var h in finalHideTars)
            {
                if (h != null)
                {
                    if (destory)
                    {
                        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(h.transform));
                    }
                    else
                    {
                        GameSave.instance.SaveSetFalse(GameSave.GetEntirePath(h.transform));
                    }
                }
            }
        }
        // With a required tool, FirstFade runs as the callback of Tools.UseTool, so the fades
        // start only after the tool use finishes; without one they start at once.
        if (!string.IsNullOrEmpty(usingName))
        {
            //无论喜否需要持有商品在塞入合适的位置都要选中对应的(道具要闪烁后消失)
            Tools.UseTool(transform, 0.01f, FirstFade);
        }
        else
        {
            FirstFade();
        }
    }

    //获取出现与隐藏物体
    private void FirstFade()
    {
        //当有物体要显示
        if (showTars.Count > 0)
        {
            //所有要显示的物体循环
            foreach (var i in showTars)
            {
                //且不为空
                if (i != null)
                {
                    // Activated before its Image fades in; targets without an Image are only
                    // activated, and this loop does not call FinalFade for them.
                    i.gameObject.SetActive(true);
                    Image imaShow = i.GetComponent<Image>();
                    //如果要显示的物体是image
                    if (imaShow != null)
                    {
                        //当物体开放点击时，要隐藏物体时，会优先隐藏，
                        //此时，目标物体却无法改变位置点击范围不在正确位置，此时关闭物体点击
                        if (imaShow.raycastTarget)
                        {
                            // Hits stay off during the fade-in and come back only in the OnKill
                            // callback.
                            imaShow.raycastTarget = false;
                            // OnKill runs when the tween ends or is killed, so FinalFade and
                            // SaveTools follow every fade-in; with several showTars FinalFade is
                            // called several times and hasWork lets only the first through.
                            imaShow.DOFade(1, showTime).OnKill(() =>
                            {

                                imaShow.raycastTarget = true;
                                FinalFade();
                                //当要消失物体时
                                if (willDisappear)
                                {
                                    // With willDisappear the object fades back out over another
                                    // showTime and is destroyed, e.g. showTime 1 gives one second
                                    // in and one second out.
                                    imaShow.DOFade(0, showTime).OnKill(() =>
                                    {
                                        Destroy(imaShow.gameObject);
                                    });
                                }
                                GameSave.instance.SaveTools();
                            });
                        }
                        else
                        {
                            // Same steps as above without touching raycastTarget, except that here
                            // the fade-out is started before FinalFade.
                            imaShow.DOFade(1, showTime).OnKill(() =>
                            {
                                if (willDisappear)
                                {
                                    imaShow.DOFade(0, showTime).OnKill(() =>
                                    {
                                        Destroy(imaShow.gameObject);
                                    });
                                }
                                FinalFade();
                                GameSave.instance.SaveTools();
                            });
                        }
                    }
                }
            }
        }
        if (hideTars.Count > 0)
        {
            //否则，所有要消失的物体
            foreach (var hideTar in hideTars)
            {
                //不为空
                if (hideTar != null)
                {
                    Image i = hideTar.GetComponent<Image>();
                    if (i != null)
                    {
                        i.DOFade(0, showTime).OnKill(() =>
                        {
                            // When follow-up lists exist, the hidden object stays in the hierarchy
                            // at alpha 0 here, and HideTars removes it later from FinalFade.
                            if (finalShowTars.Count <= 0 && finalHideTars.Count <= 0)
                            {
                                if (destory)
                                {
                                    Destroy(hideTar);
                                }
                                else
                                {
                                    hideTar.SetActive(false);
                                }
                                if (save)
                                {
                                    GameSave.instance.SaveTools();
                                }
                            }
                            // With no showTars, the end of each hide fade is what starts
                            // FinalFade.
                            if (showTars.Count <= 0)
                            {
                                FinalFade();
                                GameSave.instance.SaveTools();
                            }
                        });
                    }
                    else if (finalShowTars.Count <= 0 && finalHideTars.Count <= 0)
                    {
                        // Objects without an Image are removed at once, but only when there is no
                        // follow-up; otherwise HideTars handles them.
                        if (destory)
                        {
                            Destroy(hideTar);
                        }
                        else
                        {
                            hideTar.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    //最终出现与消失物体
    private void FinalFade()
    {
        if (!hasWork)
        {
            hasWork = true;
            //出现后续显示物体
            if (finalShowTars.Count > 0)
            {
                foreach (var i in finalShowTars)
                {
                    if (i != null)
                    {
                        i.gameObject.SetActive(true);
                        Image imaShow = i.GetComponent<Image>();
                        if (imaShow != null)
                        {
                            if (imaShow.raycastTarget)
                            {
                                imaShow.raycastTarget = false;
                                // Each finished fade-in of a final object calls HideTars, so
                                // hideTars are removed when the first one finishes and again for
                                // each further one.
                                imaShow.DOFade(1, showTime).OnKill(() =>
                                {
                                    imaShow.raycastTarget = true;
                                    HideTars();
                                });
                            }
                            else
                            {
                                imaShow.DOFade(1, showTime).OnKill(HideTars);
                            }
                        }
                    }
                }
            }
            //出现后续消失物体
            if (finalHideTars.Count > 0)
            {
                foreach (var i in finalHideTars)
                {
                    if (i != null)
                    {
                        Image imaShow = i.GetComponent<Image>();
                        if (imaShow != null)
                        {
                            // HideTars is triggered here only when there are no finalShowTars,
                            // since otherwise their fade-ins already do it.
                            imaShow.DOFade(0, showTime).OnKill(() =>
                           {
                               if (finalShowTars.Count <= 0)
                               {
                                   HideTars();
                               }
                               if (destory)
                               {
                                   Destroy(imaShow.gameObject);
                               }
                               else
                               {
                                   imaShow.gameObject.SetActive(false);
                               }
                           });
                        }
                        else
                        {
                            if (destory)
                            {
                                Destroy(i.gameObject);
                            }
                            else
                            {
                                i.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    //消失物体按destory删除或隐藏
    private void HideTars()
    {
        // Walks all hideTars and removes each according to destory; it runs after follow-up
        // objects appear, so the old objects stay in the hierarchy until then.
        foreach (GameObject tar in hideTars)
        {
            if (destory)
            {
                Destroy(tar);
            }
            else
            {
                tar.SetActive(false);
            }
        }
    }
}
