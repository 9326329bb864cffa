/*
 * Loads tip texts from Tips.xml in StreamingAssets into the static tipsAll dictionary when the
 * component starts. Start recreates the dictionary and the coroutine fills it a frame or more
 * later, so it stays empty until the file has been read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ReadXml : MonoBehaviour
{
    public static Dictionary<string, string> tipsAll;

    private void Start()
    {
        tipsAll = new Dictionary<string, string>();
        StartRead();
    }

    void StartRead()
    {
        StartCoroutine(OpenXML());
    }

    IEnumerator OpenXML()
    {
        string path = Application.streamingAssetsPath + "/Tips.xml";

        XmlDocument doc = new XmlDocument();
        // A null resolver keeps the parser from fetching external entities or DTDs.
        doc.XmlResolver = null;

        // WWW is used because the streaming assets path can lie inside the app package rather than
        // being a plain file.
        WWW www = new WWW(path);

        yield return www;

        doc.LoadXml(www.text);

        XmlNodeList nodelist = null;

        foreach (XmlNode node in doc.LastChild.ChildNodes)
        {
            if (node.Attributes.Count > 0 && node.Attributes[0].Value == "Sheet1")
            {
                nodelist = node.FirstChild.ChildNodes;  //这就是读取的数据行节点
            }
        }

        if (nodelist != null)
        {
            foreach (XmlNode node in nodelist)
            {
                if (node.ChildNodes.Count < 4) continue;

                // The key is cells 1, 2 and 0 joined through TipsInfo.total; for example cells
                // "L", "3", "12" give "312L". Cell 3 is the stored text, and a repeated key keeps
                // the first row.
                var info = new TipsInfo(node.ChildNodes[1].InnerText, node.ChildNodes[2].InnerText, node.ChildNodes[0].InnerText);
                if (tipsAll.ContainsKey(info.total)) continue;
                tipsAll.Add(info.total, node.ChildNodes[3].InnerText);
            }
        }

        Debug.Log(tipsAll.Count);
    }

    void GetAllNodes(XmlNodeList xmlNodes, List<XmlNode> nodes)
    {
        foreach (XmlNode node in xmlNodes)
        {
            nodes.Add(node);
            if (node.HasChildNodes) GetAllNodes(node.ChildNodes, nodes);
        }
    }
}
