/*
 * Plays a card flip on click: this object shrinks to zero width, then open is shown, close is
 * destroyed and changeObj grows from zero width in its place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class RollBack : MonoBehaviour, IPointerClickHandler {
    public GameObject changeObj;

    public GameObject open;
    public GameObject close;

    bool finish;
    /// <summary>
    /// When false, the flipped object is kept but deactivated at full scale instead of being
    /// destroyed.
    /// </summary>
    public bool destoryRaw = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (finish)
        {
            return;
        }
        // Set as the flip starts, so a second click cannot start another.
        finish = true;
        transform.DOScaleX(0, 0.4f).OnComplete(() =>
        {
            open.SetActive(true);
            Destroy(close);
            changeObj.SetActive(true);
            // Collapsing changeObj's X scale first makes it grow out from a line instead of
            // appearing at full size.
            changeObj.transform.localScale = new Vector3(0, changeObj.transform.localScale.y, 1);
            changeObj.transform.DOScaleX(1, 0.4f).OnComplete(() =>
            {
                if (destoryRaw)
                {
                    Destroy(gameObject);
                }
                else
                {
                    // Scale is restored so the object is not left at zero width if it is activated
                    // again.
                    transform.localScale = Vector3.one;
                    gameObject.SetActive(false);
                }
            });
        });
    }
	
}
