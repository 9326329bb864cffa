using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One record a level in PlayerPrefs: steps, paths opened, hidden and deleted (relative to
/// /Canvas/Panel), and the inventory.
/// </summary>
public class GameSave : MonoBehaviour
{
    public static GameSave instance;

    // The level this scene plays; saves made while it unloads still go to its record.
    private string key;

    void Awake()
    {
        instance = this;
        // Fixed once per scene, so level 1 writes to "GameSave1" even if GameStart.level changes
        // later.
        key = "GameSave" + GameStart.level;
        Steps.ClearSteps();
        foreach (string step in Read().steps)
        {
            Steps.AddStep(step);
        }
    }

    // After every Awake, so Tools.ToolRoot is set.
    void Start()
    {
        SaveData d = Read();
        for (int i = 0; i < d.tools.Count; i++)
        {
            Tools.AddTool(d.tools[i], d.useTimes[i], (ToolType)d.toolTypes[i]);
        }
    }

    public static string GetEntirePath(Transform t)
    {
        string path = string.Empty;
        // The walk stops at the panel and leaves it out: Panel/Mains/X1/Door gives
        // "Mains/X1/Door". A transform outside the panel climbs to its root, and that root's name
        // is included.
        for (; t != null && t != PanelManager.panel; t = t.parent)
        {
            path = path == string.Empty ? t.name : t.name + "/" + path;
        }
        return path;
    }

    public void SaveOpenPath(string path)
    {
        // Moving a path out of hidden when it is opened, and the reverse at 718, keeps each path
        // in at most one of the two lists. The last call wins.
        Change(d => { d.hidden.Remove(path); Add(d.opened, path); });
    }

    public void SaveSetFalse(string path)
    {
        Change(d => { d.opened.Remove(path); Add(d.hidden, path); });
    }

    public void SaveDeletePath(string path)
    {
        Change(d => Add(d.deleted, path));
    }

    public void SaveDeletePath(Transform t)
    {
        SaveDeletePath(GetEntirePath(t));
    }

    public void SaveStep(string step)
    {
        Change(d => Add(d.steps, step));
    }

    public void RemoveStep(string step)
    {
        Change(d => d.steps.Remove(step));
    }

    public void SaveTools()
    {
        Change(d =>
        {
            // The three lists are rebuilt in ToolRoot's child order and stay index-aligned, which
            // Start relies on when it reads d.tools[i], d.useTimes[i] and d.toolTypes[i] together.
            d.tools.Clear();
            d.useTimes.Clear();
            d.toolTypes.Clear();
            for (int i = 0; i < Tools.ToolRoot.childCount; i++)
            {
                Transform t = Tools.ToolRoot.GetChild(i);
                ClickOnTools c = t.GetComponent<ClickOnTools>();
                d.tools.Add(t.name);
                d.useTimes.Add(c.useTimes);
                d.toolTypes.Add((int)c.toolType);
            }
        });
    }

    /// <summary>
    /// Called by PanelManager.Load: replays every saved path under go.
    /// </summary>
    public void Replay(GameObject go)
    {
        string root = GetEntirePath(go.transform);
        SaveData d = Read();
        // Opened is applied first, then hidden, then deleted. Destroy only takes effect at the end
        // of the frame.
        foreach (Transform t in Under(d.opened, go, root))
        {
            t.gameObject.SetActive(true);
        }
        foreach (Transform t in Under(d.hidden, go, root))
        {
            t.gameObject.SetActive(false);
        }
        foreach (Transform t in Under(d.deleted, go, root))
        {
            Destroy(t.gameObject);
        }
    }

    static List<Transform> Under(List<string> paths, GameObject go, string root)
    {
        List<Transform> found = new List<Transform>();
        foreach (string p in paths)
        {
            // Comparing against root + "/" stops root "Mains/X1" from matching "Mains/X12/Door".
            // The prefix and slash are cut off to give a path that Find can resolve under go.
            if (p == root)
            {
                found.Add(go.transform);
            }
            else if (p.StartsWith(root + "/"))
            {
                // A path whose object is gone is skipped.
                Transform t = go.transform.Find(p.Substring(root.Length + 1));
                if (t != null)
                {
                    found.Add(t);
                }
            }
        }
        return found;
    }

    static void Add(List<string> list, string s)
    {
        if (!list.Contains(s))
        {
            list.Add(s);
        }
    }

    SaveData Read()
    {
        string json = PlayerPrefs.GetString(key);
        // An empty string means no record yet, so a fresh SaveData with empty lists is used.
        return json == string.Empty ? new SaveData() : JsonUtility.FromJson<SaveData>(json);
    }

    // Reads the record anew each time, so nothing outlives PlayerPrefs.DeleteAll (UIDO.ClearData).
    void Change(System.Action<SaveData> change)
    {
        SaveData d = Read();
        change(d);
        PlayerPrefs.SetString(key, JsonUtility.ToJson(d));
    }

    [System.Serializable]
    public class SaveData
    {
        /// <summary>
        /// All lists start empty, so a record read from older or partial JSON never hands back a
        /// null list.
        /// </summary>
        public List<string> steps = new List<string>();
        public List<string> opened = new List<string>();
        public List<string> hidden = new List<string>();
        public List<string> deleted = new List<string>();
        public List<string> tools = new List<string>();
        public List<int> useTimes = new List<int>();
        public List<int> toolTypes = new List<int>();
    }
}
