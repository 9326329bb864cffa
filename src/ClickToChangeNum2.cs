using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Added at runtime by ComT to step a key digit from 0 to 9 and back to 0.
/// </summary>
public class ClickToChangeNum2 : MonoBehaviour,IPointerClickHandler {
	ComT parent;

	public static void AddClickToChangeNum2(GameObject go,ComT parent)
	{
		ClickToChangeNum2 ctc2 = go.AddComponent<ClickToChangeNum2>() as ClickToChangeNum2;
		ctc2.parent = parent;
	}

	public void OnPointerClick(PointerEventData eventData){
		// With panels set, the animated RotatePanel path changes the digit and checks the code
		// later.
		if (parent.keysPanels != null && parent.keysPanels.Count > 0) {
			parent.RotatePanel (this.gameObject);
		} else {
			ChangeText (this.transform);
			parent.UpdateNowKey ();
		}
	}

	public static void ChangeText(Transform t)
	{
		Text tt = t.GetComponent<Text> ();
		// Text outside "0"–"9" is left unchanged.
		if (tt.text == "0") {
			tt.text = "1";
		} else if (tt.text == "1") {
			tt.text = "2";
		} else if (tt.text == "2") {
			tt.text = "3";
		} else if (tt.text == "3") {
			tt.text = "4";
		} else if (tt.text == "4") {
			tt.text = "5";
		} else if (tt.text == "5") {
			tt.text = "6";
		} else if (tt.text == "6") {
			tt.text = "7";
		} else if (tt.text == "7") {
			tt.text = "8";
		} else if (tt.text == "8") {
			tt.text = "9";
		} else if (tt.text == "9") {
			tt.text = "0";
		}
	}
}
