/*
 * Feeds a key to an InputDoor when its image is pressed, with a short colour flash. When the door
 * uses colliders, pointer clicks are ignored and OnMouseDown enters the key instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToInput : MonoBehaviour, IPointerClickHandler
{
    InputDoor parent;
    string representKey;
    Color nomalC;
    Color choosingC;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (parent.useCollider)
        {
            return;
        }
        else
        {
            // Without repeats the image stops taking raycasts, so each key can be entered only
            // once, and after the flash it is left white instead of the normal colour.
            if (!parent.canRepeat)
            {
                GetComponent<Image>().raycastTarget = false;
            }
            GetComponent<Image>().DOColor(choosingC, 0.1f).OnComplete(() =>
            {
                if (parent.canRepeat)
                {
                    GetComponent<Image>().color = nomalC;
                }
                else
                {
                    GetComponent<Image>().color = Color.white;
                }
            });
        }

        parent.InputAKey(representKey);
    }

    public void Sets(InputDoor parent, string representKey, Color nomalC, Color choosingC)
    {
        this.parent = parent;
        this.representKey = representKey;
        this.nomalC = nomalC;
        this.choosingC = choosingC;
    }

    public static void AddClickToInput(InputDoor parent, string representKey, GameObject go, Color nomalC, Color choosingC)
    {
        ClickToInput cti = go.AddComponent<ClickToInput>();
        cti.Sets(parent, representKey, nomalC, choosingC);
    }

    private void OnMouseDown()
    {
        // Unlike the click path, this always returns to the normal colour and never disables the
        // image.
        GetComponent<Image>().DOColor(choosingC, 0.1f).OnComplete(() =>
        {
            GetComponent<Image>().color = nomalC;
        });

        parent.InputAKey(representKey);
    }
}
