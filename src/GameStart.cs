using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In the game scene: loads the first main of the level that Menu.PlayGame chose.
/// </summary>
public class GameStart : MonoBehaviour
{
    public static int level = 1;

    // First main of each level, index level-1; loaded from Resources "X<level>/<name>".
    public List<string> firstMains;

    void Start()
    {
        PanelManager.GetInstance().Load("X" + level, firstMains[level - 1], PanelManager.mainRoot);
    }
}
