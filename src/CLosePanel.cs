/*
 * Hides the usingRoot panel on click, but only while it holds at most one child.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CLosePanel : MonoBehaviour,IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData){
		if (PanelManager.GetInstance ().usingRoot.childCount <= 1) {
			PanelManager.GetInstance ().usingRoot.gameObject.SetActive (false);
		}
	}
}
