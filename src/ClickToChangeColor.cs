using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A piece of a ColorKeyDoor; each tap steps x to the next color and asks the door to check.
/// </summary>
public class ClickToChangeColor : MonoBehaviour, IPointerClickHandler
{
    public int x;
    ColorKeyDoor door;
    Color[] colors;

    public static void AddClickToColor(GameObject go, ColorKeyDoor door, Color[] colors)
    {
        ClickToChangeColor c = go.AddComponent<ClickToChangeColor>();
        c.door = door;
        c.colors = colors;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        x = (x + 1) % colors.Length;
        GetComponent<Image>().color = colors[x];
        door.OpenDoor();
    }
}
