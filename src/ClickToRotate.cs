using UnityEngine;
using DG.Tweening;

/// <summary>
/// Turns the object by angle on each press and asks the door to re-check its keys once the turn
/// ends.
/// </summary>
public class ClickToRotate : MonoBehaviour
{
    //旋转角度
    float angle;

    [HideInInspector]
    public bool finish;

    RotateKeyDoor parent;
    public void OnMouseDown()
    {
        // A turn still running ends on its step first, so this one starts from the grid.
        transform.DOKill(true);
        // A finished piece ignores presses.
        if (finish)
        {
            return;
        }

        //当物体旋转动作执行完毕之后
        transform.DORotate(new Vector3(0, 0, transform.rotation.eulerAngles.z + angle), 0.1f).OnKill(()=> {
            if (parent != null)
            {

                parent.UpdateNowKeys();
            }

        });
    }

    //对全局额外提供方法的增加脚本的方法
    public static void AddClickToRotate(GameObject go, float angle, RotateKeyDoor parent)
    {
        ClickToRotate ctr = go.AddComponent<ClickToRotate>();
        ctr.SetAngleAndParent(angle, parent);
    }

    public void SetAngleAndParent(float angle, RotateKeyDoor parent)
    {
        this.angle = angle;
        this.parent = parent;
    }
}
