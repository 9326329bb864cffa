/*
 * Shows the text for textIndex through Tools.instance.ShowToolName on each click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToShowText : MonoBehaviour, IPointerClickHandler
{
    public string textIndex;
    public void OnPointerClick(PointerEventData eventData)
    {
        Tools.instance.ShowToolName(textIndex);
    }
}
