using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picture lock; a tap moves a picture to the next sprite, and the SwitchButton opens when every
/// picture's id equals correctIds.
/// </summary>
public class PictureKeyDoor : PuzzleDoor
{
    public List<GameObject> pictures;
    public GameObject switchButton;
    public List<Sprite> sprites;
    public int[] startIds;
    public int[] correctIds;

    void Start()
    {
        for (int i = 0; i < pictures.Count; i++)
        {
            pictures[i].AddComponent<ClickToChangePic>().Sets(this, sprites[startIds[i]], startIds[i]);
        }
        // Named "SwitchButton"; a null sprite only links it to this door.
        switchButton.AddComponent<ClickToChangePic>().Sets(this, null, 0);
    }

    public void ClickThePicture(ClickToChangePic p)
    {
        SoundsManager.PlaySound_Key();
        p.pictureID = (p.pictureID + 1) % sprites.Count;
        p.ChangeSprite(sprites[p.pictureID]);
    }

    public void TryToOpen()
    {
        SoundsManager.PlaySound_Key();
        for (int i = 0; i < pictures.Count; i++)
        {
            if (pictures[i].GetComponent<ClickToChangePic>().pictureID != correctIds[i])
                return;
        }
        Open();
    }
}
