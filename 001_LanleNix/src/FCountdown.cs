/*
 * Level start banner that registers with the player HUD and starts hidden. Show clears everything,
 * remembers the level type and, after 0.1 seconds, ShowDelay turns on the effects and either the
 * award panel or the three tip labels configured for that type. ShowBossComming instead shows the
 * boss object and hides it all again after three seconds.
 */
using UnityEngine;

public class FCountdown : MonoBehaviour {
	private FHUD hud;
	public GameObject awardObj;
	public GameObject bossComingObj;
	public GameObject commonLevelTipsObj;
	public UILabel commonTopLabel;
	public UILabel commonMiddleLabel;
	public UILabel commonBottomLabel;

	/// <summary>
	/// Inspector mapping from a level type to three string ids; an id of -1 skips the table lookup.
	/// </summary>
	[System.Serializable]
	public class LevelType2TipsInfo
	{
		public ELevelType levelType;
		public int topInfoStringID;
		public int middleInfoStringID;
		public int bottomInfoStringID;

	}
	public LevelType2TipsInfo[] levelTypeTips;

	/// <summary>
	/// Written by Show and read by ShowDelay, because Invoke cannot pass arguments.
	/// </summary>
	ELevelType showLevelType = ELevelType.Pass;
	public GameObject effect1Obj;
	public GameObject effect2Obj;

	void Awake () {
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			hud = FPlayerController.Instance.myHUD;
			
			hud.countDown = this;
		}

		gameObject.SetActive( false );
	}

	public void Show (ELevelType levelType = ELevelType.Pass){
		FDebug.Log("---FCountdown.Show() " + levelType);
		// Hiding first removes panels left from a previous showing.
		Hide();
		showLevelType = levelType;
		// Invoke finds the method by name, so ShowDelay must keep that name.
		Invoke("ShowDelay", 0.1f);
	}

	public void ShowDelay()
	{
		if (null != effect1Obj) {
			effect1Obj.SetActive (true);
		}
		if (null != effect2Obj) {
			effect2Obj.SetActive (true);
		}
		if (showLevelType == ELevelType.Award) {
			gameObject.SetActive (true);
			awardObj.SetActive (true);
		}
		else
		{
			int index = -1;
			// The first entry with a matching level type wins; later duplicates are ignored.
			for(int i = 0; i < levelTypeTips.Length; ++i)
			{
				if(levelTypeTips[i].levelType == showLevelType)
				{
					index = i;
					break;
				}
			}
			// Without a matching entry the root stays inactive and the labels keep their old text.
			if (index != -1) {
				gameObject.SetActive (true);
				commonLevelTipsObj.SetActive (true);
				int infoID = levelTypeTips[index].topInfoStringID;
				// An id of -1 puts the literal text "-1" in the label.
				commonTopLabel.text = (infoID != -1) ? FTableMgr.Instance.GetPopMsgStr(infoID) : string.Format("{0}", infoID);
				infoID = levelTypeTips[index].middleInfoStringID;
				commonMiddleLabel.text = (infoID != -1) ? FTableMgr.Instance.GetPopMsgStr(infoID) : string.Format("{0}", infoID);
				infoID = levelTypeTips[index].bottomInfoStringID;
				commonBottomLabel.text = (infoID != -1) ? FTableMgr.Instance.GetPopMsgStr(infoID) : string.Format("{0}", infoID);
			}
		}
	}

	public void ShowBossComming(){
		Hide ();
		gameObject.SetActive (true);
		if (null!=bossComingObj) {
			bossComingObj.SetActive (true);
		}
		// Hide is scheduled by name three seconds later.
		Invoke("Hide",3);
	}

	public void Hide(){
		gameObject.SetActive (false);
		awardObj.SetActive (false);
		if (null != commonLevelTipsObj) {
			commonLevelTipsObj.SetActive (false);
		}
		if (null != bossComingObj) {
			bossComingObj.SetActive (false);
		}
		if (null != effect1Obj) {
			effect1Obj.SetActive (false);
		}
		if (null != effect2Obj) {
			effect2Obj.SetActive (false);
		}
	}
}
