/*
 * Downloads a JSON switch config once per app run and publishes the result through the static
 * switchOpen flag. It also hands the two inspector addresses to UIDO's static fields. Only the
 * first PJSwitch to start becomes instance, survives scene loads and runs the download; later
 * copies do nothing in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PJSwitch : MonoBehaviour
{
    public class ConfigInfo
    {
        public int state;
        public int comment;

        /// <summary>
        /// Fields missing from the JSON keep their default 0, which leaves the switch closed.
        /// </summary>
        public static ConfigInfo CreateFromJSON(string jsonString)
        {
            return JsonUtility.FromJson<ConfigInfo>(jsonString);
        }
    }

    public string switchID;
    public string configAddress = "http://game-config.example/getgameinfo.php?gameid=";
    public string pjAddress;
    public string moreGameAddress;
    public GetMoreGameInfo getMoreGameInFo;

    public static PJSwitch instance;
    public static bool switchOpen = false;

    private void Start()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            UIDO.pjAddress = pjAddress;
            UIDO.moreGameAddress = moreGameAddress;
            StartCoroutine(DownloadConfig());
        }
    }

    IEnumerator DownloadConfig()
    {
        yield return new WaitForEndOfFrame();
        WWW www = new WWW(configAddress + switchID);
        yield return www;
        // On a request error switchOpen keeps its earlier value, which is false unless something
        // set it before.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            var obj = ConfigInfo.CreateFromJSON(www.text);
            // Both fields must equal 1; for example state 1 with comment 0 closes the switch.
            if (obj.state == 1 && obj.comment == 1)
            {
                switchOpen = true;
            }
            else
            {
                switchOpen = false;
            }
            Debug.Log("pj switch: " + obj.state + " " + obj.comment);
        }
    }

}
