using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pieces turn by angle on each press; opens once every piece's z angle matches correctAngles.
/// </summary>
public class RotateKeyDoor : PuzzleDoor
{
    public List<GameObject> pieces;
    public float angle = 90;
    public float[] correctAngles;

    void Start()
    {
        foreach (GameObject p in pieces)
        {
            ClickToRotate.AddClickToRotate(p, angle, this);
        }
    }

    public void UpdateNowKeys()
    {
        for (int i = 0; i < pieces.Count; i++)
        {
            if (!SameAngle(pieces[i].transform.eulerAngles.z, correctAngles[i]))
                return;
        }
        if (Open())
        {
            foreach (GameObject p in pieces)
                p.GetComponent<ClickToRotate>().finish = true;
        }
    }
}
