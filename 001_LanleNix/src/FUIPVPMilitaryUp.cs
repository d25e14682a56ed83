/*
 * Popup announcing a PVP rank change. Awake registers it with the front-end HUD, starts it hidden
 * and wires the continue button. SetInfo fills the icons and names of both ranks before Show, and
 * pressing continue asks the popup manager to update.
 */
using UnityEngine;

public class FUIPVPMilitaryUp : MonoBehaviour {
	void Awake () {
		FFrontEndHUD.Instance.PVPMilitaryUp = this;

		this.gameObject.SetActive(false);

		UIEventListener.Get(clickObject).onClick = OnBtnContinueClick;
	}	

	void Start () {
	}
	
	public UISprite fromRankSprite;
	public UILabel fromRankLabel;
	public UISprite toRankSprite;
	public UILabel toRankLabel;
	public GameObject clickObject;

	public void SetInfo(int fromrank, int toRank){
		
		// Icon names follow the rank number, so rank 5 uses the sprite LevelIcon_5.
		fromRankSprite.spriteName = "LevelIcon_" + fromrank;
		fromRankLabel.text = FPVPResultManger.GetRankString(fromrank);
		
		toRankSprite.spriteName = "LevelIcon_" + toRank;
		toRankLabel.text = FPVPResultManger.GetRankString(toRank);

	}
	
	
	public void Show(){
		this.gameObject.SetActive(true);
		
	}

	public void hide(){
		this.gameObject.SetActive(false);
	}

	void OnDestroy(){
		if (FFrontEndHUD.Instance != null) {
			FFrontEndHUD.Instance.PVPRankUp = null;
		}
	}

	void OnBtnContinueClick(GameObject btn){
		FGameRoot.Instance.popUIMgr.Update();
	}
}
