/*
 * Shows a dialogue built from localized texts, either when the object wakes with autoStart set or
 * when it is clicked. A once-only mark is kept in PlayerPrefs under the object's name.
 * StartDialogue waits delayTime and looks up each text by level, index and language. It then loads
 * a DialogueMask panel that receives the texts and the order list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToShowDialogue : MonoBehaviour, IPointerClickHandler
{
    public List<string> dialogueIndexes;
    public List<int> order;
    List<string> contents;
    public float delayTime = 0.5f;
    /// <summary>
    /// 是否自动开始
    /// </summary>
    public bool autoStart;

    public bool onlyOnce = true;

    public GameObject open;
    public GameObject close;

    private GameObject dialogue;

    public bool doNotSave;

    public List<string> usingNames;

    private void Awake()
    {
        if (autoStart)
        {
            // Both the name and the name with "(Clone)" are checked and set to 6, so an
            // instantiated copy and its source share one mark.
            if (onlyOnce)
            {
                if (PlayerPrefs.GetInt(this.name) == 6 || PlayerPrefs.GetInt(this.name + "(Clone)") == 6)
                {
                    return;
                }

                PlayerPrefs.SetInt(this.name, 6);
                PlayerPrefs.SetInt(this.name+"(Clone)", 6);
            }
            StartCoroutine(StartDialogue());
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!autoStart)
        {
            if (onlyOnce)
            {
                if (PlayerPrefs.GetInt(this.name) == 6)
                {
                    return;
                }
            }

            // With usingNames set, the dialogue starts once for each entry equal to the selected
            // tool's name, and only then is the mark saved.
            if (usingNames.Count > 0)
            {
                string usingName = Tools.GetUsingName();
                foreach (var item in usingNames)
                {
                    if (usingName == item)
                    {
                        StartCoroutine(StartDialogue());
                    if (onlyOnce)
                    {
                        PlayerPrefs.SetInt(this.name, 6);
                    }
                    }
                }
            }
            else
            {
                StartCoroutine(StartDialogue());
                if (onlyOnce)
                {
                    PlayerPrefs.SetInt(this.name, 6);
                }
            }
        }
    }

    IEnumerator StartDialogue()
    {
        yield return new WaitForSeconds(delayTime);


        contents = new List<string>();

        string language = string.Empty;

        // Chinese, English and Japanese choose a suffix for the text keys; other system languages
        // add none.
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            language = "中国";
        }
        else if (Application.systemLanguage == SystemLanguage.English)
        {
            language = "美国";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            language = "日本";
        }

        foreach (var item in dialogueIndexes)
        {
            // The key joins level, index and suffix, so index "5" on level 2 reads the key "25"
            // followed by the suffix.
            string key = GameStart.level + item+ language;
            Debug.Log(key);
            contents.Add(ReadXml.tipsAll[key]);
        }

        // The object may have been disabled during the wait; then nothing is shown.
        if (!gameObject.activeInHierarchy)
        {
            yield break;
        }

        // A dialogue opened earlier by this component is destroyed first, so it keeps at most one.
        if (dialogue != null)
        {
            Destroy(dialogue);
            dialogue = null;
        }

        // open, close and doNotSave are passed on only when open or close is set.
        if (open != null || close != null)
        {
            dialogue = PanelManager.GetInstance().Load(string.Empty, "DialogueMask", PanelManager.panel);
            dialogue.GetComponent<DialogueControl>().Set_Order_Contents(contents, order, open, close,doNotSave);
        }
        else
        {
            dialogue = PanelManager.GetInstance().Load(string.Empty, "DialogueMask", PanelManager.panel);
            dialogue.GetComponent<DialogueControl>().Set_Order_Contents(contents, order);
        }
    }
}
