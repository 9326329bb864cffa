/*
 * Cycles one group of children as a counter: each click shows one more child from the start, and
 * once all are shown the next click hides them all. After each click the owning RadioCheck checks
 * the whole puzzle, and activeCount holds the number of children now shown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

//单个按钮
public class Radio : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set by RadioCheck.Start when it adds this component.
    /// </summary>
    public RadioCheck check { get; set; }

    public int activeCount { get; set; }
    private void ClickButton()
    {
        if (check.finish)
        {
            return;
        }
        // Briefly fades the Image up and then clears it fully, as click feedback.
        var ima = GetComponent<UnityEngine.UI.Image>();
        ima.DOFade(1, 0.1f).OnComplete(() =>
         {
             ima.color = Color.clear;
         });

        activeCount = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeInHierarchy)
            {
                // Example with 3 children: if children 0 and 1 are shown, activeCount becomes 2
                // and the block below shows 0 to 2; if all 3 are shown nothing is reshown and the
                // count wraps to 0.
                activeCount = i + 1;
            }
            transform.GetChild(i).gameObject.SetActive(false);
        }
        if (activeCount == 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (activeCount > 0 && activeCount < transform.childCount)
        {
            for (int i = 0; i <= activeCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        // activeCount follows the children now shown: one more, or 0 after the last state.
        activeCount = (activeCount + 1) % (transform.childCount + 1);
        check.CheckIfCorrect();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickButton();
    }
}
