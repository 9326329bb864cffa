/*
 * Saves this object's transform as a deleted path whenever it is disabled.
 */
using UnityEngine;

public class DisableOnceHide : MonoBehaviour {
	
	void OnDisable () {
		GameSave.instance.SaveDeletePath (this.transform);
	}


}
