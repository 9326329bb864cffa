using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A tapped target moves by offset and adds its order; once the entry is as long as correctOrder
/// it opens on a match, else the targets go back and it starts over.
/// </summary>
public class MoveToOpen : PuzzleDoor
{
    public List<GameObject> targets;
    public List<string> orders;
    public Vector3 offset;
    public string correctOrder;

    string entry = string.Empty;
    List<Transform> moved = new List<Transform>();
    List<Vector3> rawPos = new List<Vector3>();

    void Start()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            ClickToMove.AddClickToMove(targets[i], this, orders[i]);
        }
    }

    public void ClickATarget(Transform t)
    {
        // A moved target waits until the next try.
        if (finish || moved.Contains(t))
            return;
        SoundsManager.PlaySound_Key();
        moved.Add(t);
        rawPos.Add(t.position);
        t.DOMove(t.position + offset, 0.2f);
        entry += t.GetComponent<ClickToMove>().order;
        if (entry.Length < correctOrder.Length)
            return;
        if (entry == correctOrder && Open())
            return;
        for (int i = 0; i < moved.Count; i++)
        {
            moved[i].DOKill();
            moved[i].DOMove(rawPos[i], 0.2f);
        }
        moved.Clear();
        rawPos.Clear();
        entry = string.Empty;
    }
}
