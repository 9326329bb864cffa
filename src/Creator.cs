using UnityEngine;

/// <summary>
/// Opens a Resources prefab by name on /Canvas/Panel.
/// </summary>
public static class Creator
{
    public static void New(string name)
    {
        Object.Instantiate(Resources.Load<GameObject>(name), GameObject.Find("/Canvas/Panel").transform, false);
    }
}
