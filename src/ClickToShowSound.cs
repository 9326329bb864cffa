/*
 * Plays clip ac at full volume on click, unless useName is set and a different tool is in use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickToShowSound : MonoBehaviour, IPointerClickHandler  {

	public string useName;

    public AudioClip ac;

	public void OnPointerClick(PointerEventData eventData){
	    Debug.Log ("ps");
		if (useName != string.Empty && Tools.GetUsingName() != useName) {
			Debug.Log (Tools.GetUsingName()+"__"+useName);
			return;
		}
        SoundsManager.PlayAClip(ac, 1f);
        Debug.Log ("p");
	}
}
