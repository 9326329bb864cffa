/*
 * Shows the ending screen as soon as the object starts. The knifeEnd and photoEnd flags choose the
 * ending, and knifeEnd wins when both are set. With neither flag set, the eye ending swaps in the
 * EndEye sprite. Language.sl chooses the text: the three Chinese variants get Chinese lines, and
 * Japanese and all other languages get the same English lines. The image fades in over 0.4
 * seconds, then the text types out. Only after typing finishes is a Button added that calls
 * UIDO.BackToMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class EndTextShow : MonoBehaviour {


	public bool knifeEnd;
	public bool photoEnd;

	// Use this for initialization
	void Start () {
		EndTxtShow ();
		// Destroy takes effect at the end of the frame, after EndTxtShow has already started the
		// fade.
		Destroy (PanelManager.mainRoot.GetChild (0).gameObject);
	}


	void EndTxtShow()
	{

		string content = string.Empty;
		if (Language.sl == SystemLanguage.ChineseSimplified
			|| Language.sl == SystemLanguage.ChineseTraditional
			|| Language.sl == SystemLanguage.Chinese)

		{
			if (knifeEnd) {
				content = "我找到了罪魁祸首，一切的一切都是因为她。\n凶手就是她！\n只要终结了她邪恶的仪式，\n一定能阻止她！\n为了这一刻，我熬过了无数个恐怖的夜晚！\n我的父母，我的家人，\n血债血偿！\n但终究是徒劳……\n她早已经不再是她了……她只是一个提线木偶……\n而我呢……\n我也只是陪着木偶出演的可悲角色吧……";

			} else if(photoEnd){
				// The photo ending also turns on a child named photoend, which must exist under
				// this object.
				transform.Find ("photoend").gameObject.SetActive (true);
				content = "绝望……\n我听到了我姐姐的声音。\n不甘，遗憾，还有解脱。\n她为当年的事情后悔莫及，\n但罪孽终究需要偿还。\n在无边的黑暗与孤独之中，\n她最终原谅了母亲，\n也恳求得到我们的谅解，\n独自去面对深埋在黑暗中的恐怖。\n或许那本相册是她记忆中最温暖的颜色。";
			}
			else {
				GetComponent<Image>().sprite = Resources.Load<Sprite>("EndEye");
				content = "我见到了，\n那个存在的真面目，\n至此，\n将被禁锢在此，\n面对那只邪恶眼球的凝视，\n时间无边无际，\n我的一生，也到此为止……";
			}
		}
		else if(Language.sl==SystemLanguage.Japanese)
		{
			// The Japanese branch uses English lines identical to the default branch below.
			if (knifeEnd) {
				content = "Finally I found the culprit, all because of her!\nShe was the sinner!\nI just need to stop\nher evil rite,\nI will stop her!\nFor this moment, I have suffered countless horrifying nights.\nMy parents, my family,\nBlood for blood!\nBut it means nothing...\nShe’s not herself any more, she is just a puppet.\nHow about me?\nI am just a lamentable clown act with the puppet...";

			} else if(photoEnd){
				transform.Find ("photoend").gameObject.SetActive (true);
				content = "Desperation...\nI heard the sound of my sister.\nUnwilling, regret, and relief.\nShe regrets for what she has done.\nBut the mistake has to be paid.\nIn the endless darkness and loneliness,\nShe forgived mother.\nAnd also begged for our forg\niveness.\nShe was alone and decided to confront the horror in the dark.\nMaybe the album is the warmest colour in her memory.";
			}
			else {
				GetComponent<Image>().sprite = Resources.Load<Sprite>("EndEye");
				content = "I see..\nI see the truth behind everything...\nThe most horrific in the universe.\nI was trapped here,\nForever.\nAnd face to the evil eyes.\nTime is endless,\nAnd so is my prisoner life.";
			}
		}
		else
		if (knifeEnd) {
			content = "Finally I found the culprit, all because of her!\nShe was the sinner!\nI just need to stop\nher evil rite,\nI will stop her!\nFor this moment, I have suffered countless horrifying nights.\nMy parents, my family,\nBlood for blood!\nBut it means nothing...\nShe’s not herself any more, she is just a puppet.\nHow about me?\nI am just a lamentable clown act with the puppet...";

		} else if(photoEnd){
			transform.Find ("photoend").gameObject.SetActive (true);
			content = "Desperation...\nI heard the sound of my sister.\nUnwilling, regret, and relief.\nShe regrets for what she has done.\nBut the mistake has to be paid.\nIn the endless darkness and loneliness,\nShe forgived mother.\nAnd also begged for our forg\niveness.\nShe was alone and decided to confront the horror in the dark.\nMaybe the album is the warmest colour in her memory.";
		}
		else {
			GetComponent<Image>().sprite = Resources.Load<Sprite>("EndEye");
			// Only this branch starts the image at zero alpha. The other branches fade from
			// whatever alpha the image already has.
			GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			content = "I see..\nI see the truth behind everything...\nThe most horrific in the universe.\nI was trapped here,\nForever.\nAnd face to the evil eyes.\nTime is endless,\nAnd so is my prisoner life.";
		}
		GetComponent<Image>().DOFade (1, 0.4f).OnKill (delegate() {
			// Typing time is the length times 0.18 seconds, so a 100-character text types over 18
			// seconds.
			GetComponentInChildren<Text>().DOText(content,content.Length*0.18f,true,ScrambleMode.None,null).OnKill(delegate(){
				// The way back to the menu appears only once typing ends. GetComponent<UIDO> must
				// find a UIDO on this object.
				gameObject.AddComponent<Button>().onClick.AddListener(delegate(){
					GetComponent<UIDO>().BackToMenu();
				});
			});
		});
	}
}
