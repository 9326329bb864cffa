/*
 * Shows or hides this object's Image and Button once at Start according to PJSwitch.switchOpen.
 * When the switch is closed, the image turns transparent, stops catching raycasts and any Button
 * is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityADSHowControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        CheckSwitch();
    }

    void CheckSwitch()
    {
        if (PJSwitch.switchOpen)
        {
            Image ima = GetComponent<Image>();
            ima.color = Color.white;
            ima.raycastTarget = true;
            var _button = GetComponent<Button>();
            if (_button != null)
            {
                _button.enabled = true;
            }
        }
        else
        {
            Image ima = GetComponent<Image>();
            ima.color = Color.clear;
            ima.raycastTarget = false;
            var _button = GetComponent<Button>();
            if (_button != null)
            {
                _button.enabled = false;
            }
        }
    }
}
