/*
 * Swaps the scene under mainRoot for its paired variant after a click. A click starts ChangeTime,
 * which waits 1.4 seconds and reads the name of mainRoot's first child. It then calls DestoryMains
 * and UnLoadScenes and loads the partner named by the switch. For example, X3OldZL loads X3NewZL
 * and X3NewZL loads X3OldZL, both with X3 as the first argument. For a name outside the listed
 * pairs, the switch loads nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CY : MonoBehaviour,IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData){
		// Each click starts its own coroutine, so two clicks within 1.4 seconds run the swap
		// twice.
		StartCoroutine (ChangeTime ());
		Debug.Log ("changTime");
	}

	private IEnumerator ChangeTime(){
		yield return new WaitForSeconds (1.4f);
        // The name is captured before the clearing calls, so the switch works from the scene that
        // was showing.
        string sceneName = PanelManager.mainRoot.GetChild(0).name;
        PanelManager.DestoryMains();
        PanelManager.UnLoadScenes(true);

        switch (sceneName)
        {
            case "X1New":
                PanelManager.GetInstance().Load("X1", "X1", PanelManager.mainRoot);
                break;
            case "X1":
                PanelManager.GetInstance().Load("X1", "X1New", PanelManager.mainRoot);
                break;
            case "X2":
                PanelManager.GetInstance().Load("X2", "X2New", PanelManager.mainRoot);
                break;
            case "X2New":
                PanelManager.GetInstance().Load("X2", "X2", PanelManager.mainRoot);
                break;
            case "X3OldZL":
                PanelManager.GetInstance().Load("X3", "X3NewZL", PanelManager.mainRoot);
                break;
            case "X3NewZL":
                PanelManager.GetInstance().Load("X3", "X3OldZL", PanelManager.mainRoot);
                break;
            case "X3OldRoom":
                PanelManager.GetInstance().Load("X3", "X3NewRoom", PanelManager.mainRoot);
                break;
            case "X3NewRoom":
                PanelManager.GetInstance().Load("X3", "X3OldRoom", PanelManager.mainRoot);
                break;
            case "X4Old":
                PanelManager.GetInstance().Load("X4", "X4New", PanelManager.mainRoot);
                break;
            case "X4New":
                PanelManager.GetInstance().Load("X4", "X4Old", PanelManager.mainRoot);
                break;
        }
	}
}
