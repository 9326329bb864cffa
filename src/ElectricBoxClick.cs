using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ElectricBoxClick : MonoBehaviour, IPointerClickHandler  {
	
	public Image[] tars;

	/// <summary>
	/// Static, so one fade at a time across all boxes; each Start resets it.
	/// </summary>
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
				i.gameObject.SetActive (false);
				// The object is already inactive, so this fade is not seen.
				i.DOFade (0, 0.2f);
			} else {
				i.gameObject.SetActive (true);
				// Only fade-ins end the busy state and check the lamp; a click that only hides
				// images leaves fading true.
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
