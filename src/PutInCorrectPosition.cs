/*
 * Runs a slot puzzle in which each object in tars is a slot holding at most one placed piece as
 * its first child. The puzzle is solved when every slot's first child name matches correctNames at
 * the same index. Start adds a ClickToChangeTool to each slot, which restores a saved piece from
 * PlayerPrefs, places a piece when a matching held tool is used, and calls CheckToOpen after each
 * placement. On success CheckToOpen records steps, writes save paths and calls
 * ShowAndHide.ShowHide; on failure failedOpen is shown once enough slots are filled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//需要将物体放入正确的位置
public class PutInCorrectPosition : MonoBehaviour
{
    public List<string> steps_add;
    public List<string> steps_need;

    /// <summary>
    /// Slots; correctNames and a non-empty showPath are read with the same index as this list.
    /// </summary>
    public List<GameObject> tars;
    /// <summary>
    /// Accepted tool names; pics holds the sprite for each name at the same index.
    /// </summary>
    public List<string> putNames;
    public List<string> correctNames;
    public List<string> showPath;//生成物体的路径
    public List<Sprite> pics;

    //出现物体
    public List<GameObject> openTars;
    //消失物体
    public List<GameObject> closeTars;

    //路径上出现物体
    public string sceneName;
    public List<string> openScenePath;
    //路径上消失物体
    public List<string> closeScenePath;

    //其他非同一大路径
    public List<string> otherOpenScenePath;
    public List<string> otherCloseScenePath;

    public List<string> destoryToolNames;

    public bool doFade;
    public bool doScale;

    /// <summary>
    /// When set, a solved puzzle deletes each slot's saved piece from PlayerPrefs.
    /// </summary>
    public bool finishClear;

    //超时后出现
    public GameObject failedOpen;
    /// <summary>
    /// Number of filled slots from which a failed check shows failedOpen.
    /// </summary>
    public int failedCheckCounts;

    // Start is called before the first frame update
    void Start()
    {
        // Each slot gets its own ClickToChangeTool pointing back here, which is how slots reach
        // CheckToOpen.
        foreach(GameObject go in tars)
        {
            go.AddComponent<ClickToChangeTool>().p = this;
        }
    }

    //检查物体的摆放是否正确
    public void CheckToOpen()
    {
        bool sign = false;
        if (failedOpen != null)
        {
            // Example: 4 slots, failedCheckCounts 3 and 3 slots filled gives sign true, so a wrong
            // layout shows failedOpen; with 2 filled it stays hidden.
            int fcount = 0;
            foreach (GameObject go in tars)
            {
                if (go.transform.childCount > 0)
                {
                    fcount++;
                }
            }
            if (fcount >= failedCheckCounts)
            {
                sign = true;
            }
        }
        if (steps_need.Count > 0)
        {
            // Every listed step must be recorded; a missing one counts as a failure.
            foreach (string each in steps_need)
            {
                if (!Steps.CheckStep(each))
                {
                    if (failedOpen != null && sign)
                    {
                        failedOpen.SetActive(true);
                    }
                    return;
                }
            }
        }
        for (int i = 0; i < tars.Count; i++)
        {
            if (tars[i].transform.childCount <= 0)
            {
                // An empty slot passes only when its correct name is empty, which marks slots
                // meant to stay empty.
                if (correctNames[i] == string.Empty)
                {
                    //无物体为空情况
                    continue;
                }
                else
                {
                    if (failedOpen != null && sign)
                    {
                        failedOpen.SetActive(true);
                    }
                    return;
                }
            }
            // Only the first child is compared, by object name, which ClickToChangeTool sets to
            // the tool name.
            if (tars[i].transform.GetChild(0).name != correctNames[i])
            {
                //出现失败
                if (failedOpen != null && sign)
                {
                    failedOpen.SetActive(true);
                }
                return;
            }
        }
        if (steps_add.Count > 0)
        {
            foreach (string each in steps_add)
            {
                //增加步骤
                Steps.AddStep(each);
            }
        }
        //增加除了当前大路径的其他路径
        if (otherCloseScenePath.Count > 0)
        {
            foreach (string h in otherCloseScenePath)
            {
                GameSave.instance.SaveSetFalse(h);
            }
        }
        if (otherOpenScenePath.Count > 0)
        {
            foreach (string o in otherOpenScenePath)
            {
                GameSave.instance.SaveOpenPath(o);
            }
        }
        ShowAndHide.ShowHide(sceneName, closeScenePath, openScenePath, openTars, closeTars, doFade, doScale, destoryToolNames);
        if (finishClear)
        {
            foreach (GameObject go in tars)
            {
                PlayerPrefs.DeleteKey(go.name);
            }
        }
    }
}

/// <summary>
/// Slot behaviour added by PutInCorrectPosition: it keeps the name of the piece in the slot under a
/// PlayerPrefs key equal to the slot's object name, and shows the piece as a copy of the slot
/// itself.
/// </summary>
public class ClickToChangeTool : MonoBehaviour, IPointerClickHandler
{
    public PutInCorrectPosition p;
    int index;

    private void Start()
    {
        // Reads the saved piece; an empty string means the slot was empty.
        string x = PlayerPrefs.GetString(name);
        if (x != string.Empty)
        {
            // The piece is a clone of this slot placed as its child, so it carries the slot's
            // components; the copied ClickToChangeTool is destroyed below so the piece does not
            // act as a slot.
            GameObject go = Instantiate(gameObject, transform, false);
            go.name = x;
            go.transform.position = transform.position;
            index = p.tars.IndexOf(gameObject);
            Image image = go.GetComponent<Image>();
            // Sprite chosen by the saved name's position in putNames, e.g. a name at index 2 uses
            // pics[2].
            image.sprite = p.pics[p.putNames.IndexOf(x)];
            image.color = Color.white;
            PickUpTool t = go.GetComponent<PickUpTool>();
            if (t == null)
            {
                t = go.AddComponent<PickUpTool>();
            }
            t.pickSpirte = Resources.Load<Sprite>("Tools/" + x);
            if (t.otherPathClose == null)
            {
                t.otherPathClose = new List<string>();
                if (p.showPath != null && p.showPath.Count > 0)
                {
                    t.otherPathClose.Add(p.showPath[index]);
                }
            }
            t.removePlayerPrefs = name;
            t.save = false;
            Destroy(go.GetComponent<ClickToChangeTool>());
        }
        // Writes the value back, storing an empty string when nothing was saved.
        PlayerPrefs.SetString(name, x);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        //如果该位置已经有了，不需要进行交换
        if (transform.childCount > 0)
        {
            // An occupied slot ignores clicks; the piece has to be removed first.
            return;
        }
        string x = Tools.GetUsingName();
        int count = p.putNames.Count;
        // The extra pass at i == count is reached only when no putNames entry matches the held
        // tool, and it returns, so only listed tools go on.
        for(int i = 0; i <= count; i++)
        {
            if (i < count)
            {
                if (p.putNames[i] == x)
                {
                    index = p.tars.IndexOf(gameObject);
                    break;
                }
            }
            else
            {
                return;
            }
        }
        // The piece is built only in the Tools.UseTool callback, after the tool use finishes.
        Tools.UseTool(transform, 0.01f, () =>
        {
            GameObject go = Instantiate(gameObject, transform, false);
            Destroy(go.GetComponent<ClickToChangeTool>());
            go.transform.position = transform.position;
            go.GetComponent<Image>().sprite = p.pics[p.putNames.IndexOf(x)];
            go.name = x;
            PickUpTool t = go.GetComponent<PickUpTool>();
            Transform showTrans = null;
            if (p.showPath != null && p.showPath.Count > 0)
            {

                // The showPath entry for this slot's index is looked up under PanelManager.panel
                // and saved as open even when the lookup finds nothing.
                showTrans = PanelManager.panel.Find(p.showPath[index]);
                if (showTrans != null)
                {
                    showTrans.gameObject.SetActive(true);
                }
                GameSave.instance.SaveOpenPath(p.showPath[index]);
            }
            // An added PickUpTool gets save and destroy off and the slot's showPath entry in
            // otherPathClose; a PickUpTool copied from the slot keeps its own settings.
            if (t == null)
            {
                t = go.AddComponent<PickUpTool>();
                t.save = false;
                t.destroy = false;
                if (t.otherPathClose == null)
                {
                    t.otherPathClose = new List<string>();
                }
                if (p.showPath != null && p.showPath.Count > 0)
                {
                    t.otherPathClose.Add(p.showPath[index]);
                }
            }
            t.pickSpirte = Resources.Load<Sprite>("Tools/" + x);
            // Saving before CheckToOpen lets finishClear delete the key again when this placement
            // solves the puzzle.
            PlayerPrefs.SetString(name, x);
            t.removePlayerPrefs = name;
            p.CheckToOpen();
            GameSave.instance.SaveTools();
        });
    }
}
