using System.Collections;
using UnityEngine;

// Fetches the more-games list from address (a file path or URL): plain text, one game URL a line.
// The default is a placeholder (no address for it in the code); runs here point it at this machine.
public class GetMoreGameInfo : MonoBehaviour
{
    public static GetMoreGameInfo instance;
    public static string[] urls;
    public string address = "http://game-config.example/moregames.txt";

    void Awake()
    {
        instance = this;
    }

    public IEnumerator GetInfo()
    {
        WWW www = new WWW(address);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            urls = www.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
