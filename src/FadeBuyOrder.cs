/*
 * While enabled, loops forever: after a one-second wait it makes every image in imas transparent,
 * then fades each to full over 0.6 seconds, starting the next one 0.6 seconds later. With three
 * images, a new cycle begins every 2.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class FadeBuyOrder : MonoBehaviour {

	public List<Image> imas;
	// Use this for initialization
	void OnEnable () {

		StartCoroutine (FadeRepeatedly ());

	}
	private IEnumerator Fade()
	{
		yield return null;
		foreach (Image i in imas) {
			i.color = new Color (1, 1, 1, 0);
		}
		foreach (Image i in imas) {
			FadeIma (i);
			yield return new WaitForSeconds (0.6f);
		}
	}

	IEnumerator FadeRepeatedly()
	{
		while (true) {
			yield return new WaitForSeconds (1f);
			yield return Fade ();
		}
	}
	private void FadeIma(Image ima)
	{
		// Activating the image here means images that start hidden still join the sequence.
		ima.gameObject.SetActive (true);
		ima.DOFade (1, 0.6f);
	}
}
