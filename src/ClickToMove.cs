/*
 * Forwards clicks on a target object to its MoveToOpen door; AddClickToMove attaches the handler
 * and stores the door and the object's order string.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToMove : MonoBehaviour, IPointerClickHandler
{
    private MoveToOpen parent;
    public string order;
    public static void AddClickToMove(GameObject go, MoveToOpen parent, string order)
    {
        ClickToMove ctm = go.AddComponent<ClickToMove>();
        ctm.Sets(parent, order);
    }

    public void Sets(MoveToOpen parent,string order)
    {
        this.parent = parent;
        this.order = order;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        parent.ClickATarget(this.transform);
    }
}
