/*
 * Keeps the game's completed steps as a static, duplicate-free list and mirrors additions and
 * removals to GameSave. AddStep and RemoveSteps write through only when the list actually changes,
 * while ClearSteps resets memory only, without calling GameSave.
 */
using System.Collections.Generic;
using UnityEngine;

//游戏记录
public class Steps
{
    private static List<string> gameSteps = new List<string>();

    public static string[] levelSteps
    {
        get
        {
            // Returns a copy, so callers cannot change the list through it.
            return gameSteps.ToArray();
        }
    }

    public static void AddStep(string str)
    {
        if (!gameSteps.Contains(str))
        {
            gameSteps.Add(str);
            GameSave.instance.SaveStep(str);
            Debug.Log("Save& add: " + str);
        }
    }

    public static bool CheckStep(List<string> strs)
    {
        // Every item is checked and logged even after a miss; an empty list returns true.
        bool result = true;
        foreach (var item in strs)
        {
            if (!gameSteps.Contains(item)) result = false;
            Debug.Log("check: " + item + "  " + result);
        }
        return result;
    }

    public static void ShowSteps()
    {
        string str = string.Empty;

        foreach (var item in gameSteps)
        {
            str += "_" + item;

        }
        Debug.Log("All: " + str);
    }

    public static bool CheckStep(string str)
    {
        return gameSteps.Contains(str);
    }

    public static void RemoveSteps(string remove)
    {
        if (gameSteps.Remove(remove))
        {
            GameSave.instance.RemoveStep(remove);
        }
    }

    public static void ClearSteps()
    {
        gameSteps = new List<string>();
    }

}
