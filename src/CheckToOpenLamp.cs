using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Electric box lock; ElectricBoxClick asks it to check, and it opens once the lit lamps are
/// exactly litLamps.
/// </summary>
public class CheckToOpenLamp : PuzzleDoor
{
    public static CheckToOpenLamp instance;

    public List<Image> lamps;
    public List<Image> litLamps;

    void Awake()
    {
        instance = this;
    }

    public void CheckIfCorrect()
    {
        foreach (Image l in lamps)
        {
            if (l.gameObject.activeInHierarchy != litLamps.Contains(l))
                return;
        }
        Open();
    }
}
