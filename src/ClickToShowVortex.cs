/*
 * Runs a vortex and motion blur effect on click. A click shows BigMask, stops this image taking
 * raycasts, enables mra, and starts four coroutines that share shouldRotate. NotRotate clears the
 * flag after one second. RotateAngles waits 0.6 seconds, then adds 10 to the vortex angle each
 * frame until the flag clears. Blur raises the blur toward 0.6 over the same time. ReturnAngles
 * waits for the flag to clear, then unwinds both effects and hides BigMask.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickToShowVortex : MonoBehaviour, IPointerClickHandler  {

	public float rotateAngles = 720;
	public float rotatingTime = 1f;
	bool shouldRotate = false;

	bool rotateFinish = false;
	public Move_Rotate_Auto mra;

	float tarAngle = -1f;

	public GameObject BigMask;

	IEnumerator ReturnAngles(){
		while (shouldRotate) {
			yield return null;
		}
		// Stepping down by 10 can leave a negative angle, which the reset to 0 below corrects.
		while (UnityStandardAssets.ImageEffects.Vortex.instance.angle>0) {
			UnityStandardAssets.ImageEffects.Vortex.instance.angle -= 10;
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		while (UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount>0) {
			UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount -= Time.deltaTime * 2;
			yield return null;
		}
		UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount = 0;
		UnityStandardAssets.ImageEffects.MotionBlur.instance.enabled = false;
		UnityStandardAssets.ImageEffects.Vortex.instance.angle = 0;
		BigMask.SetActive (false);
	}

	IEnumerator RotateAngles(){
        yield return new WaitForSeconds(0.6f);
		while (shouldRotate) {
			UnityStandardAssets.ImageEffects.Vortex.instance.angle += 10;
			yield return null;
		}

	}

	IEnumerator NotRotate(){
		yield return new WaitForSeconds (1f);
		shouldRotate = false;
	}

	IEnumerator Blur(){
		UnityStandardAssets.ImageEffects.MotionBlur.instance.enabled = true;
		while (shouldRotate) {
			if (UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount < 0.6f) {
				UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount += Time.deltaTime;
			} else {
				UnityStandardAssets.ImageEffects.MotionBlur.instance.blurAmount = 0.6f;
			}
			yield return null;
		}
	}

	public void OnPointerClick(PointerEventData eventData){
		BigMask.SetActive (true);
		shouldRotate = true;
		// Raycasts are never turned back on here, so this image cannot start the effect a second
		// time.
		GetComponent<Image> ().raycastTarget = false;
		StartCoroutine (NotRotate());
		StartCoroutine (RotateAngles ());
		StartCoroutine (ReturnAngles());
		StartCoroutine (Blur ());
		mra.enabled = true;
		SoundsManager.Play_magic ();
	}
}
