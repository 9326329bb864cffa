using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Stacked rings, bottom first; a tap turns that ring and every ring above it by angle, and the
/// door opens once every ring's z angle matches correctAngles.
/// </summary>
public class StackRotateDoor : PuzzleDoor
{
    public List<Transform> rings;
    public float angle = 90;
    public float[] correctAngles;

    void Start()
    {
        foreach (Transform r in rings)
        {
            r.gameObject.AddComponent<ClickToRotate_Stack>().SetDoor(this);
        }
    }

    public void FathersRotateChildren(Transform t)
    {
        if (finish)
            return;
        SoundsManager.PlaySound_Key();
        Tweener last = null;
        for (int i = rings.IndexOf(t); i < rings.Count; i++)
        {
            last = rings[i].DORotate(new Vector3(0, 0, rings[i].eulerAngles.z + angle), 0.1f);
        }
        last.OnKill(Check);
    }

    void Check()
    {
        for (int i = 0; i < rings.Count; i++)
        {
            if (!SameAngle(rings[i].eulerAngles.z, correctAngles[i]))
                return;
        }
        Open();
    }
}
