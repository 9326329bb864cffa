/*
 * Reports clicks on a picture tile to its PictureKeyDoor; an object named SwitchButton asks the
 * door to try opening instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToChangePic : MonoBehaviour, IPointerClickHandler
{
    private PictureKeyDoor _parent;

    /// <summary>
    /// 被安置在每张图片上，作为固定的图片ID
    /// </summary>
    [HideInInspector]
    public int pictureID;

    public void ChangeSprite(Sprite s)
    {
        GetComponent<Image>().sprite = s;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (this.name == "SwitchButton") _parent.TryToOpen();
        else _parent.ClickThePicture(this);
    }

    /// <summary>
    /// A null sprite stores only the door and leaves the image and pictureID unchanged.
    /// </summary>
    public void Sets(PictureKeyDoor parent, Sprite sp, int id)
    {
        _parent = parent;
        if (sp == null)
        {
            return;
        }
        GetComponent<Image>().sprite = sp;
        pictureID = id;
    }
}
