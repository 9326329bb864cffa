/*
 * Wiggles this object: it turns rotateAngle degrees further about Z over 0.2 s and back, twice,
 * and can destroy itself afterwards. onEnable chooses between doing this once in Start and doing
 * it on every enable.
 */
using DG.Tweening;
using UnityEngine;

public class Rotate_OnceEnable : MonoBehaviour
{
    public bool onEnable;
    public bool destory;
    public float rotateAngle = 30;
    // Use this for initialization
    void Start()
    {
        if (!onEnable)
        {
            // Four Yoyo loops go out, back, out, back, so the object ends at its start angle after
            // 0.8 s.
            transform.DORotate(new Vector3(0, 0, transform.rotation.eulerAngles.z + rotateAngle), 0.2f, RotateMode.Fast).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
             {
                 if (destory)
                 {
                     Destroy(gameObject);
                 }
             });
        }
    }

    private void OnEnable()
    {
        // Runs each time the object is enabled; Start skips its own wiggle in this mode.
        if (onEnable)
        {
            transform.DORotate(new Vector3(0, 0, transform.rotation.eulerAngles.z + rotateAngle), 0.2f, RotateMode.Fast).SetLoops(4, LoopType.Yoyo).OnComplete(() =>
            {
                if (destory)
                {
                    Destroy(gameObject);
                }
            });
        }
    }
}
