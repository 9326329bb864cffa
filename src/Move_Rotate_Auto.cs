using UnityEngine;

/// <summary>
/// Turns its object around z every frame while enabled.
/// </summary>
public class Move_Rotate_Auto : MonoBehaviour
{
    // Degrees per second.
    public float speed = 180;

    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
