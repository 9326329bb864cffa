/*
 * Shows this object while UnityAD.adReady is true and hides it otherwise, re-checked on each
 * EachSecondsDo.DoSeconds75 tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoButtonShow : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        EachSecondsDo.DoSeconds75 += CheckReadyOrNot;
    }

    void OnDestroy()
    {
        // The event is static, so without this removal it would keep calling into the destroyed
        // object.
        EachSecondsDo.DoSeconds75 -= CheckReadyOrNot;
    }
    
    void CheckReadyOrNot()
    {
        if (UnityAD.adReady)
        {
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
