/*
 * Opens a DialogueMask panel filled with text looked up by level, entry and system language. It
 * opens either by itself after delayTime when autoStart is set, or on a click. Start builds
 * contents from ReadXml.tipsAll. StartDialogue passes contents and order to the panel's
 * DialogueControl, and also passes open, close and doNotSave when open or close is set. With
 * onlyOnce, a PlayerPrefs value of 6 under the object's name marks the dialogue as already shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ClickToShowDia2 : MonoBehaviour,IPointerClickHandler  {

	public List<string> dialogueIndexes;
	public List<int> order;
	List<string> contents;

	public bool autoStart;
	public float delayTime = 0.5f;
	public bool onlyOnce = true;

	public GameObject open;
	public GameObject close;

	public bool doNotSave = false;

	public List<string> usingNames;

	void Awake(){
		if (autoStart) {
			if (onlyOnce) {
				// An auto start is skipped if either the plain name or the name with "(Clone)"
				// holds 6, so a clone and its source share one flag.
				if (PlayerPrefs.GetInt(this.name) == 6||PlayerPrefs.GetInt(this.name+"(Clone)")==6) {
					return;
				}
				PlayerPrefs.SetInt (this.name, 6);
				PlayerPrefs.SetInt(this.name+"(Clone)",6);
			}
			Invoke ("StartDialogue", delayTime);
		}

	}


	// Use this for initialization
	void Start () {
		contents = new List<string>();
		// Systems other than the three Chinese variants, English and Japanese leave lng as
		// string.Empty.
		string lng = string.Empty;
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified
			||Application.systemLanguage == SystemLanguage.ChineseTraditional
			||Application.systemLanguage == SystemLanguage.Chinese)
		{
			lng = "中国";
		}
		else if (Application.systemLanguage == SystemLanguage.English) {
			lng = "美国";
		}else if(Application.systemLanguage==SystemLanguage.Japanese)
		{
			lng="日本";
		}
		foreach (string i in dialogueIndexes) {
			string key = GameStart.level + i + lng;
			Debug.Log (key);
			contents.Add(ReadXml.tipsAll [key]);
		}
	}

	public void OnPointerClick(PointerEventData eventData){
		// && binds tighter than ||, so the step test is a single clause: KnifeEnd is set and
		// PhotoEnd is not. Clicks also do nothing while either of the two listed tools is in use.
		if (Tools.GetUsingName () == "KnifeOnBone" ||Tools.GetUsingName()=="床底相框2" || Steps.CheckStep ("KnifeEnd") && Steps.CheckStep ("PhotoEnd") == false) {
			return;
		}
		if (autoStart == false) {
			// The click path checks and sets only the plain-name key, unlike Awake, which also
			// sets the "(Clone)" key.
			if(onlyOnce && PlayerPrefs.GetInt (this.name) == 6){
				return;
			}
			// With usingNames set, the dialogue starts only when the tool in use matches a name. A
			// name listed twice would schedule the dialogue twice.
			if (usingNames.Count > 0) {
				string usingName = Tools.GetUsingName ();
				foreach (string i in usingNames) {
					if (usingName == i) {
						Invoke ("StartDialogue", delayTime);
						if (onlyOnce) {
							PlayerPrefs.SetInt (this.name, 6);
						}
					}
				}
			} else {
				Invoke ("StartDialogue", delayTime);
				if (onlyOnce) {
					PlayerPrefs.SetInt (this.name, 6);
				}
			}
		}
	}
	GameObject dialogue;
	private void StartDialogue(){
		// Any panel this component opened earlier is destroyed first, so repeated starts leave
		// only one panel open.
		if (dialogue != null) {
			Destroy (dialogue);
			dialogue = null;
		}
		if (open != null || close != null) {
			dialogue = PanelManager.GetInstance ().Load (string.Empty,"DialogueMask",PanelManager.panel);
			dialogue.GetComponent<DialogueControl> ().Set_Order_Contents (contents, order, open, close, doNotSave);
		} else {
			dialogue = PanelManager.GetInstance ().Load (string.Empty,"DialogueMask",PanelManager.panel);
			dialogue.GetComponent<DialogueControl> ().Set_Order_Contents (contents,order);	
		}
	}

}
