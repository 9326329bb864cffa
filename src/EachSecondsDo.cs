using UnityEngine;

/// <summary>
/// Shared timers: DoSeconds75 every 0.75 s, DoSeconds3_NotDoing once after 3 s without a click or key.
/// </summary>
public class EachSecondsDo : MonoBehaviour
{
    public static System.Action DoSeconds75;
    public static System.Action DoSeconds3_NotDoing;

    private float idle;
    private bool done;

    void Start()
    {
        InvokeRepeating("Do75", 0.75f, 0.75f);
    }

    void Do75()
    {
        if (DoSeconds75 != null)
        {
            DoSeconds75();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
        {
            idle = 0;
            done = false;
        }
        idle += Time.deltaTime;
        // Fires once per idle spell; the next needs another click or key first.
        if (!done && idle >= 3f)
        {
            done = true;
            if (DoSeconds3_NotDoing != null)
            {
                DoSeconds3_NotDoing();
            }
        }
    }
}
