/*
 * Passes each click, with this transform, to the StackRotateDoor given by SetDoor.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToRotate_Stack : MonoBehaviour, IPointerClickHandler
{
    StackRotateDoor door;

	public void OnPointerClick(PointerEventData eventData)
    {
        door.FathersRotateChildren(transform);
    }

    public void SetDoor(StackRotateDoor door)
    {
        this.door = door;
    }
}
