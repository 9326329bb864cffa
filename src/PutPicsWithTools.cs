/*
 * Accepts a series of tool uses on one spot. Each click with a held tool named in usingToolNames
 * consumes one use of that tool, shows and hides the objects at the matched position in the
 * parallel lists, and counts down remainTimes. When the count reaches zero it records step_Add,
 * applies and saves the final lists, and destroys this object. Progress survives reloads through
 * PlayerPrefs keys made of the object name plus "index" and "remainTimes".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

//使用道具进行放置
public class PutPicsWithTools : MonoBehaviour, IPointerClickHandler
{

    public List<string> usingToolNames;

    public string step_Add;

    public List<GameObject> openTars;
    public List<GameObject> closeTars;

    public List<GameObject> finalOpenTars;
    public List<GameObject> finalCloseTars;

    //存档路径
    public string sceneName;
    public List<string> openTarsPaths;
    public List<string> closeTarsPaths;
    public List<string> finalOpenTarsPaths;
    public List<string> finalCloseTarsPaths;

    //连续放置同一道具时，依次出现
    public bool SameTool;

    public float fadeTime = 0.6f;
    /// <summary>
    /// Uses still needed before the final lists apply.
    /// </summary>
    private int remainTimes;

    private int index;

    public bool NotFade;

    // Start is called before the first frame update
    void Start()
    {
        remainTimes = usingToolNames.Count;
        index = PlayerPrefs.GetInt(name + "index");
        // A stored 0 is treated as no saved value, so remainTimes stays at the list length.
        if (PlayerPrefs.GetInt(name + "remainTimes") != 0)
        {
            remainTimes = PlayerPrefs.GetInt(name + "remainTimes");
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!SameTool)
        {
            // Without SameTool the search restarts at 0 each click, so the first matching name in
            // the whole list is used; with SameTool it starts from the saved index, so repeated
            // uses walk the list in order.
            index = 0;
        }
        // Example: names ["key","key"] with SameTool: the first click matches i = 0 and index
        // becomes 1, the second matches i = 1 and remainTimes falls from 2 to 0; without SameTool
        // both clicks match i = 0.
        for (int i = index; i < usingToolNames.Count; i++)
        {
            if (string.Equals(Tools.GetUsingName(), usingToolNames[i]))
            {
                //销毁持有的工具,进行显示和取消操作
                index++;
                PlayerPrefs.SetInt(name + "index", index);
                Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
                // openTars, closeTars and the path lists are used only where they have an entry at
                // i, so they can be shorter than usingToolNames.
                if (openTars.Count > i)
                {
                    openTars[i].SetActive(true);
                    if (!NotFade)
                    {
                        openTars[i].GetComponent<Image>().DOFade(1, fadeTime);
                    }
                    GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(openTars[i].transform));
                }
                if (closeTars.Count > i)
                {
                    Destroy(closeTars[i]);
                }
                //存储场景中物体变化
                if (!string.IsNullOrEmpty(sceneName))
                {
                    if (openTarsPaths.Count > i)
                    {
                        PanelManager.mainRoot.Find(sceneName + "/" + openTarsPaths[i]).gameObject.SetActive(true);
                        GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + openTarsPaths[i]);
                    }
                    if (closeTarsPaths.Count > i)
                    {
                        Destroy(PanelManager.mainRoot.Find(sceneName + "/" + closeTarsPaths[i]).gameObject);
                        GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + closeTarsPaths[i]);
                    }
                }


                // remainTimes falls once per matched click, whichever index matched.
                remainTimes--;
                PlayerPrefs.SetInt(name + "remainTimes", remainTimes);
                //当全部完成时，出现后续物体，消失后续未知
                if (remainTimes < 1)
                {
                    //增加步骤
                    if (!string.IsNullOrEmpty(step_Add))
                    {
                        Steps.AddStep(step_Add);
                    }
                    if (finalOpenTars.Count > 0)
                    {
                        for (int x = 0; x < finalOpenTars.Count; x++)
                        {
                            finalOpenTars[x].SetActive(true);
                            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(finalOpenTars[x].transform));
                        }
                    }
                    if (finalCloseTars.Count > 0)
                    {
                        for (int x = 0; x < finalCloseTars.Count; x++)
                        {
                            Destroy(finalCloseTars[x]);
                            // Destroy takes effect at the end of the frame, so the transform can
                            // still be read for its path here.
                            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(finalCloseTars[x].transform));
                        }

                    }
                    //存储场景中物体变化
                    if (!string.IsNullOrEmpty(sceneName))
                    {
                        if (finalOpenTarsPaths.Count > 0)
                        {
                            for (int x = 0; x < finalOpenTarsPaths.Count; x++)
                            {

                                PanelManager.mainRoot.Find(sceneName + "/" + finalOpenTarsPaths[x]).gameObject.SetActive(true);
                                GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + finalOpenTarsPaths[x]);
                            }
                        }
                        if (finalCloseTarsPaths.Count > 0)
                        {
                            for (int x = 0; x < finalCloseTarsPaths.Count; x++)
                            {

                                Destroy(PanelManager.mainRoot.Find(sceneName + "/" + finalCloseTarsPaths[x]).gameObject);
                                GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + finalCloseTarsPaths[x]);
                            }
                        }
                    }
                    //删除自身
                    Destroy(gameObject);
                    // This object's own removal is recorded as deleted through GameSave.
                    GameSave.instance.SaveDeletePath(transform);
                }
                // Only the first match is handled per click.
                break;
            }
        }
        // Tools are saved after every click, matched or not.
        GameSave.instance.SaveTools();
    }
}
