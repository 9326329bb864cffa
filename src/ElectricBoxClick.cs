/*
 * Toggles every image in tars on click, fading each one in or out. When a fade ends, it clears the
 * busy flag and asks CheckToOpenLamp to test the lamp. fading is static, so one busy state covers
 * every box, and each Start resets it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ElectricBoxClick : MonoBehaviour, IPointerClickHandler  {
	
	public Image[] tars;

	static bool fading;

	void Start()
	{
		fading = false;
	}



	public void OnPointerClick(PointerEventData eventData){
		if (fading) {
			return;
		}
		fading = true;
		foreach (Image i in tars) {
			if (i.gameObject.activeInHierarchy) {
				// The object is deactivated before its fade-out, so the image disappears at once.
				i.gameObject.SetActive (false);
				i.DOFade (0, 0.2f).OnKill (delegate() {
					FadeOver();
				});
			} else {
				i.gameObject.SetActive (true);
				// Each fade ends the busy state and checks the lamp.
				i.DOFade (1, 0.22f).OnKill (delegate() {
					FadeOver();
				});
			}
				
		}
	}

	void FadeOver()
	{
		fading = false;
		CheckToOpenLamp.instance.CheckIfCorrect ();
	}
}
