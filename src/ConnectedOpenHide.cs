using UnityEngine;

/// <summary>
/// Holds no behavior; the Start and Update methods are empty.
/// </summary>
public class ConnectedOpenHide : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
