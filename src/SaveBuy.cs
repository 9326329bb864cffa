/*
 * Keeps the names of granted purchase rewards as a JSON array in PlayerPrefs under "SaveBuy".
 * Start loads it on the first instance, Save appends and rewrites it, and GetBuys returns it.
 */
using System.Collections.Generic;
using UnityEngine;

//保存购买奖励
public class SaveBuy : MonoBehaviour
{
    public static SaveBuy instance;
    SaveBuyData data;
    void Start()
    {
        if (instance == null)
        {
            instance = this;

            if (PlayerPrefs.GetString("SaveBuy") != string.Empty)
            {
                instance.data = JsonUtility.FromJson<SaveBuyData>(PlayerPrefs.GetString("SaveBuy"));
            }
        }
    }

    /// <summary>
    /// Rebuilds the array with str appended and writes it at once; saving the same name twice
    /// stores it twice.
    /// </summary>
    public void Save(string str)
    {
        if (str == null) return;

        List<string> strings = new List<string>();
        if (instance.data == null)
        {
            instance.data = new SaveBuyData();
        }
        else if (instance.data.names != null && instance.data.names.Length > 0)
        {
            strings.AddRange(instance.data.names);
        }

        strings.Add(str);
        instance.data.names = strings.ToArray();

        PlayerPrefs.SetString("SaveBuy", JsonUtility.ToJson(instance.data));
    }

    public string[] GetBuys()
    {
        if (instance.data == null || instance.data.names == null)
        {
            // Before any save or load, this returns an empty array rather than null.
            return new string[] { };
        }

        return instance.data.names;
    }

    #region Save
    class SaveBuyData
    {
        public string[] names;
    }

    #endregion
}
