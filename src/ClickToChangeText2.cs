/*
 * Cycles a key's Text through the lock's word list on each click, then has the lock re-test its
 * code.
 */
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClickToChangeText2 : MonoBehaviour,IPointerClickHandler {
	ComT parent;

	List<string> strs;

	int index = 0;

	public static void AddClickToChangeText2(GameObject go,ComT parent,List<string> strs)
	{
		ClickToChangeText2 ctc2 = go.AddComponent<ClickToChangeText2>();

		ctc2.Sets (parent,strs);
	}

	public void OnPointerClick(PointerEventData eventData){
        SoundsManager.PlaySound_Key();
		ChangeText ();
		parent.UpdateNowKey ();
	}



	private void Sets(ComT parent,List<string> strs)
	{
		this.parent = parent;
		this.strs = strs;
	}

	void ChangeText()
	{
		// IndexOf returns -1 for text that is not in the list, so the key jumps to the first word.
		// With three words, index 2 becomes 3 and wraps to 0.
		index = strs.IndexOf(this.transform.GetComponent<Text>().text);
		index++;
		if (index >= strs.Count) {
			index = 0;
		}
		this.transform.GetComponent<Text> ().text = strs [index];
	}

}
