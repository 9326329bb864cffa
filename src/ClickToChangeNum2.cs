/*
 * Makes a Text key of a ComT lock clickable. When the lock has keysPanels, a click hands the key
 * to RotatePanel for an animated change; otherwise the click steps the digit here and has the lock
 * re-test its code.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToChangeNum2 : MonoBehaviour,IPointerClickHandler {
	ComT parent;

	/// <summary>
	/// The component is added at run time, and this is the only place parent is set.
	/// </summary>
	public static void AddClickToChangeNum2(GameObject go,ComT parent)
	{
		ClickToChangeNum2 ctc2 = go.AddComponent<ClickToChangeNum2>();
		ctc2.parent = parent;
	}

	public void OnPointerClick(PointerEventData eventData){
		if (parent.keysPanels != null && parent.keysPanels.Count > 0) {
			parent.RotatePanel (this.gameObject);
		} else {
			ChangeText (this.transform);
			parent.UpdateNowKey ();
		}
	}

	/// <summary>
	/// Advances one digit from 0 through 9 and wraps 9 back to 0. Any other text is left as it is.
	/// It is static, so ComT.RotatePanel also uses it for both a key and its keys2 partner.
	/// </summary>
	public static void ChangeText(Transform t)
	{
		Text text = t.GetComponent<Text> ();
		if (text.text == "0") {
			text.text = "1";
		} else if (text.text == "1") {
			text.text = "2";
		} else if (text.text == "2") {
			text.text = "3";
		} else if (text.text == "3") {
			text.text = "4";
		} else if (text.text == "4") {
			text.text = "5";
		} else if (text.text == "5") {
			text.text = "6";
		} else if (text.text == "6") {
			text.text = "7";
		} else if (text.text == "7") {
			text.text = "8";
		} else if (text.text == "8") {
			text.text = "9";
		} else if (text.text == "9") {
			text.text = "0";
		}
	}
}
