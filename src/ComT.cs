/*
 * Drives a code lock made of clickable Text keys. Start attaches a digit-cycling or word-cycling
 * component to each key, and every key change calls UpdateNowKey. UpdateNowKey joins the key texts
 * and tests them. On success it records steps, can hide pages and load a scene, destroys or opens
 * saved paths, and passes the remaining targets to ShowAndHide. On failure it removes Step_Add and
 * stepBeforeNeed. When keysPanels is filled, RotatePanel first slides a key's panel, then changes
 * the key and its keys2 partner before the test runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ComT : MonoBehaviour {

    public List<GameObject> Keys;
    public List<Text> keys2;
	public List<Transform> keysPanels;
	public Transform rotatePanelY;
    public bool NotNums = false;

    public List<string> Step_Need;
    public List<string> ChangeText;

    public List<GameObject> OpenTargets;
    public List<GameObject> CloseTargets;

    public List<string> Paths_Close;
    public List<string> closePath;

    public List<string> Paths_Open;
    public List<string> openPath;

    public string CorrectKey = string.Empty;
    public string Step_Add = string.Empty;
    public string stepBeforeNeed = string.Empty;

    public bool doscale = false;
    public bool unloadScene = false;

    public string SceneName = string.Empty;
    public bool doFade = true;

    public List<string> destoryToolNames;
    public bool finishContinue;
    private string NowKey = string.Empty;

    // Use this for initialization
    void Start()
    {
        // Null slots are skipped and get no click handler.
        foreach (GameObject i in Keys)
        {
			if (i == null) {
				continue;
			}
            if (!NotNums)
            {
                ClickToChangeNum2.AddClickToChangeNum2(i, this);
            }
            else
            {
                ClickToChangeText2.AddClickToChangeText2(i, this, ChangeText);
            }
        }
    }

    public void UpdateNowKey()
	{
        SoundsManager.PlaySound_Key();
        NowKey = string.Empty;
        for (int i = 0; i < Keys.Count; i++)
        {
            NowKey += Keys[i].GetComponent<Text>().text;
        }

		// NotNums keys show text, so such a lock compares NowKey with CorrectKey; otherwise only the
		// first three keys are parsed, so at least three numeric keys are needed.
		int k1 = NotNums ? 0 : int.Parse (Keys [0].GetComponent<Text> ().text);
		int k2 = NotNums ? 0 : int.Parse (Keys [1].GetComponent<Text> ().text);
		int k3 = NotNums ? 0 : int.Parse (Keys [2].GetComponent<Text> ().text);

		// A numeric lock passes when k1 + k2 * k3 equals 19. The two checks below reject 2 and 8
		// in either order (3 + 2 * 8 = 19) and treat them as failures, while 7 + 3 * 4 or 1 + 6 *
		// 3 passes. For a NotNums lock, k2 and k3 are 0, so those checks never fire.
		if (NotNums ? NowKey == CorrectKey : k1 + k2 * k3 == 19 ) {
			if (k2 == 2 && k3 == 8) {
				Steps.RemoveSteps (Step_Add);
				Steps.RemoveSteps (stepBeforeNeed);
				return;
			}
			if (k2 == 8 && k3 == 2) {
				Steps.RemoveSteps (Step_Add);
				Steps.RemoveSteps (stepBeforeNeed);
				return;
			}
			SoundsManager.PlaySound_OpenDoor(); 
			// stepBeforeNeed is recorded before Step_Need is checked, so it stays set even if the
			// lock then stops for a missing step.
			if (!string.IsNullOrEmpty(stepBeforeNeed))
			{
				Steps.AddStep(stepBeforeNeed);
			}
			if (Step_Need.Count > 0 && !Steps.CheckStep(Step_Need))
			{
				return;
			}
			if (!string.IsNullOrEmpty(Step_Add))
			{
				Steps.AddStep(Step_Add);
			}
			if (unloadScene) {
				// Starting at index 1 keeps pageRoot's first child active while every later page
				// is hidden.
				for (int i = 1; i < PanelManager.pageRoot.childCount; i++) {
					PanelManager.pageRoot.GetChild (i).gameObject.SetActive (false);
				}
				PanelManager.GetInstance ().BackToMain.SetActive (false);
				ClickToLoad ctl = GetComponent<ClickToLoad> ();
				if (ctl != null) {
					ctl.LoadScene ();
				}
			}
			if (closePath.Count > 0) {
				foreach (string i in closePath) {
					// Paths that Find cannot resolve are skipped. Each destroyed one is saved as
					// its full hierarchy path.
					Transform t = PanelManager.pageRoot.Find (i);
					if (t != null) {
						Destroy (t.gameObject);
						GameSave.instance.SaveDeletePath (GameSave.GetEntirePath(t));
					}
				}
			}
			if (openPath.Count > 0) {
				foreach (string i in openPath) {
					Transform t = PanelManager.pageRoot.Find (i);
					if (t != null) {
						t.gameObject.SetActive (true);
					}
					GameSave.instance.SaveOpenPath (GameSave.GetEntirePath(t));
				}
			}
			ShowAndHide.ShowHide (SceneName, Paths_Close, Paths_Open, OpenTargets, CloseTargets, doFade, doscale, destoryToolNames);
			// Unless finishContinue is set, the keys stop taking clicks once the code is solved.
			if (!finishContinue) {
				for (int i = 0; i < Keys.Count; i++) {
					Keys [i].GetComponent<Text>().raycastTarget = false;
				}
			}
        } else {
			Steps.RemoveSteps (Step_Add);
			Steps.RemoveSteps (stepBeforeNeed);
		}
    }


	/// <summary>
	/// keysPanels and keys2 must line up with Keys by index. The key ignores clicks while its panel
	/// tweens to rotatePanelY's height over 0.2 seconds. OnKill runs when the tween completes or
	/// when a later DOKill cuts it short. It advances both digits, puts the panel back, re-enables
	/// the key and re-tests the code.
	/// </summary>
	public void RotatePanel(GameObject k){
		Text keyText = k.GetComponent<Text> ();
		if (keyText != null) {
			keyText.raycastTarget = false;
            int i = Keys.IndexOf(k);
            if (i >= 0)
            {
                Transform rotatingTar = keysPanels[i];
                rotatingTar.DOKill();
                Vector3 rawPos = rotatingTar.position;
                rotatingTar.DOMoveY(rotatePanelY.position.y, 0.2f).SetEase(Ease.Linear).OnKill(delegate () {
                    ClickToChangeNum2.ChangeText(k.transform);
                    ClickToChangeNum2.ChangeText(keys2[i].transform);
                    rotatingTar.position = rawPos;
                    keyText.raycastTarget = true;
                    UpdateNowKey();
                });
            }
			
		}

	}
}
