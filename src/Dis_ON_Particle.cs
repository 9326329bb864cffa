/*
 * Hides every object in particles while this component is enabled and shows them again when it is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dis_ON_Particle : MonoBehaviour {

	public List<GameObject> particles;

	void OnEnable(){
		foreach (GameObject i in particles) {
			i.SetActive (false);
		}
	}

	void OnDisable(){
		foreach (GameObject i in particles) {
			i.SetActive (true);
		}
	}
}
