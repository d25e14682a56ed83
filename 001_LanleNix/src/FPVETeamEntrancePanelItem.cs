/*
 * One row in the entrance panel's level list. SetData reads the sub-level description for a level
 * id, decides the lock from the role's level and the forbid check, and styles the name and
 * highlight sprite by difficulty mode. A click asks the parent panel to clear every highlight and
 * make this level current before highlighting itself, and the parent calls the tween methods to
 * play this row's tweeners.
 */
using UnityEngine;
using tdrStruct;

public class FPVETeamEntrancePanelItem : MonoBehaviour {
	
	public UILabel nameLabel;
    public UISprite selectSprite;
	public UITexture mapIcon;
	public GameObject lockObject;
	public GameObject contentObject;
	public UILabel lvLimit;
	public FListView listRewardAct;

	public UITweener[] tweens;

	[HideInInspector]
	public FPVETeamEntrancePanel fatherPanel;

	/// <summary>
	/// Zero until SetData runs; clicks are ignored while it is zero or below.
	/// </summary>
	private int mapID;

	[HideInInspector]
	public bool IsLock = false;

    void Awake()
    {
		UIEventListener.Get(gameObject).onClick = OnClickButton;
    }

	public void SetData(int mapID)
	{
		this.mapID = mapID;

		ResSubLevelDesc info = FTableMgr.Instance.subLevelDescTable.FindRecord(mapID);
		if(info == null)
		{
			FDebug.LogError("ResSubLevelDesc is null in UpdateInfo FPVETeamEntrancePanelItem,mapID is" + mapID.ToString());
			return;
		}
		
		FMainRoleProp mainRoleInfo = StorageModule.Instance.GetNowMainRoleInfo();

		if(mainRoleInfo == null)
		{
			FDebug.LogError("FMainRoleProp is null in UpdateInfo in FPVETeamEntrancePanelItem");
			return;
		}

		contentObject.SetActive(true);
		IsLock = false;
		// Locked when the team member level is below the required level or the level is forbidden.
		if(mainRoleInfo.teamMemberDetail.iLevel < info.iRequireLevel || FGameRoot.Instance.levelMgr.CheckLevelForbid(mapID)) {
			IsLock = true;
		}

		lockObject.SetActive(IsLock);
		if (mapIcon != null)
		{
			FUICommon.LoadUITexture(FTableMgr.BytesToString(ref info.szIcon), mapIcon);
		}

		// Highlighted when the parent's current level is this one, so rebinding rows keeps the
		// selection.
		SetSelect(fatherPanel != null && fatherPanel.curLevelID == mapID);

		string color = "[ffffff]";
		// Modes outside these four keep the white color tag and the previous sprite name.
		switch((ELevelDIF)info.iMode)
		{
			case ELevelDIF.LEVEL_DIF_EASY:
				selectSprite.spriteName = "T_BG_PVEroom_16";
				color = "[20c8ff]";
				break;
			case ELevelDIF.LEVEL_DIF_COMM:
				selectSprite.spriteName = "T_BG_PVEroom_15";
				color = "[fff000]";
				break;
			case ELevelDIF.LEVEL_DIF_NIGHTMARE:
				selectSprite.spriteName = "T_BG_PVEroom_14";
				color = "[ff7e00]";
				break;
			case ELevelDIF.LEVEL_DIF_HELL:
				selectSprite.spriteName = "T_BG_PVEroom_16_02";
				color = "[c848ff]";
				break;
		}
		// The NGUI color tag wraps the name and "[-]" closes it; the end of SetData is skipped
		// when info or role data is missing.
		nameLabel.text = color + FTableMgr.BytesToString(ref info.szName) + "[-]";

		// Uses the role data manager's level, separate from the lock check above; the label is
		// hidden when curLvInfo is null.
		if (FGameRoot.Instance.roleDataManager.curLvInfo != null && FGameRoot.Instance.roleDataManager.curLvInfo.lv < info.iRequireLevel)
		{
			lvLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700201), info.iRequireLevel);
			lvLimit.gameObject.SetActive(true);
		}
		else
		{
			lvLimit.gameObject.SetActive(false);
		}

		RefreshIDIPData();
	}

	public void SetSelect(bool isSelect)
	{
        selectSprite.gameObject.SetActive(isSelect);
    }

	public void OnClickButton(GameObject clickObject)
    {
        if (mapID <= 0)
        {
            return;
		}
        if (fatherPanel != null) {
            // Clearing all rows first, then UpdateMapInfo, then SetSelect leaves exactly this row
            // highlighted.
            fatherPanel.unSelectAllItem();
            fatherPanel.UpdateMapInfo(mapID);
        }
        SetSelect(true);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.CLICK_PVETEAM_DIF, null, null);
    }

    public void OnResetTweenToStart()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].OnResetToStart();
        }
    }

    public void OnTweenIn()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].PlayForward();
        }
    }

    public void OnTweenOut()
    {
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].PlayReverse();
        }
    }


	private void RefreshIDIPData() {
    }

	void UpdateRewardItemByIndex(Transform trans, int index)
    {
    }

    int UpdateRewardItemKeyByIndex(int index)
    {
        return (int)ESpecilDropType.IDIP;
    }
}
