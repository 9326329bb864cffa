/*
 * Flips a card on click: its width shrinks to zero over 0.4 seconds, pic2 is swapped in, the width
 * grows back, and x is shown if set. Once pic2 is showing, further clicks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
public class FanZhuan : MonoBehaviour,IPointerClickHandler {

	public Sprite pic2;

	public GameObject x;

	public void OnPointerClick(PointerEventData eventData){
		if (GetComponent<Image> ().sprite == pic2) {
			return;
		}
		transform.DOScaleX (0,0.4f).OnKill (delegate() {
			GetComponent<Image>().sprite = pic2;
			transform.DOScaleX(1,0.4f);
			if(x!=null){
				x.SetActive(true);
			}
		});
	} 
}
