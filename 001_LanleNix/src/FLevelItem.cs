/*
 * Drives one entry in the level-selection list. SetData takes an FSubLevel and its list index,
 * then redraws the title, difficulty tint, stars, lock state, friend avatars and event badges from
 * the level, section, role, forbid and event managers. The first SetData call runs CheckCompoent,
 * which wires the click handlers, records the prefab positions and builds the badge slot table.
 * Later calls reuse that data. ShowBaseInfo must run first because it picks curLevel and the badge
 * base slot that the later steps read. Clicks forward the selection to the HUD level panels and
 * fire a tutorial event.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FLevelItem : MonoBehaviour
{
	public UILabel title;

	public UISprite difficult;

	public UIWidget select;

	public UITexture icon;

	public GameObject lockFlag;

	/// <summary>
	/// Index 1 is the layout used when info.isElite, index 0 otherwise; CheckCompoent requires at
	/// least two entries.
	/// </summary>
	public LevelType[] level;

	public UITexture[] friend;

	public UILabel[] friendVip;

	public UISprite[] stars;

	public UISprite lockUp;

	public UISprite lockDown;

	public UISprite locakLine;

	public UISprite[] focus;

	[Tooltip("关卡项UI事件监听")]
	public UIEventListener levelItemEvent;

	[Tooltip("好友项UI事件监听")]
	public UIEventListener FriendItemEvent;

	[Tooltip("IDIP通关")]
	public FLevelItemIDIP idipPassLevel;

	[Tooltip("IDIP三星通关")]
	public FLevelItemIDIP idipThreeStars;

	public UILabel LockByStarLabel;

	public UILabel LockByLevelLabel;

	[HideInInspector]
	public FSubLevel info;

	[HideInInspector]
	public int index;

	/// <summary>
	/// Set by ShowBaseInfo; ShowLock toggles its arrow and SetData activates its item.
	/// </summary>
	private LevelType curLevel;

	/// <summary>
	/// Captured once from the prefab; only x is rewritten per layout, so y and z keep their prefab
	/// values. lockPos follows the same scheme.
	/// </summary>
	private Vector3 titlePos;

	private Vector3 lockPos;

	private bool isInit;

	private Color colFocus;

	/// <summary>
	/// Six badge slots in two columns of three, filled once in CheckCompoent; idipPosBaseIndex
	/// picks the column.
	/// </summary>
	private List<Vector3> idipPos = new List<Vector3>();

	private int idipPosBaseIndex;

	private void OnDestroy()
	{
		for (int i = 0; i < this.friend.Length; i++)
		{
			if (this.friend[i] != null && this.friend[i].mainTexture != null)
			{
				this.friend[i].mainTexture = null;
			}
		}
		// Only the level icon is unloaded from memory; friend textures above are just detached
		// from their widgets.
		if (this.icon != null && this.icon.mainTexture != null)
		{
			Resources.UnloadAsset(this.icon.mainTexture);
			this.icon.mainTexture = null;
		}
		this.idipPos.Clear();
	}

	/// <summary>
	/// Returns false before wiring anything if an array is too short: level needs 2 entries, friend
	/// and stars 3, focus 4. On success it records positions before ShowBaseInfo first moves the
	/// title or lock flag.
	/// </summary>
	private bool CheckCompoent()
	{
		if (this.level == null || this.level.Length < 2)
		{
			FDebug.LogError("Level is null");
			return false;
		}
		if (this.title == null)
		{
			FDebug.LogError("title is null");
			return false;
		}
		if (this.friend == null || this.friend.Length < 3)
		{
			FDebug.LogError("friend is null");
			return false;
		}
		if (this.stars == null || this.stars.Length < 3)
		{
			FDebug.LogError("stars is null");
			return false;
		}
		if (this.focus == null || this.focus.Length < 4)
		{
			FDebug.LogError("focus is null");
			return false;
		}
		this.levelItemEvent.onClick = new UIEventListener.VoidDelegate(this.OnLevelClick);
		this.FriendItemEvent.onClick = new UIEventListener.VoidDelegate(this.OnFriendClick);
		this.titlePos = this.title.transform.localPosition;
		this.lockPos = this.lockFlag.transform.parent.localPosition;
		this.colFocus.a = 1f;
		// The left column (x -171) serves normal levels from base index 0, and the right column (x
		// -80) serves elite levels from base index 3.
		this.idipPos.Add(new Vector3(-171f, -53f));
		this.idipPos.Add(new Vector3(-171f, -24f));
		this.idipPos.Add(new Vector3(-171f, 6f));
		this.idipPos.Add(new Vector3(-80f, -53f));
		this.idipPos.Add(new Vector3(-80f, -24f));
		this.idipPos.Add(new Vector3(-80f, 6f));
		return true;
	}

	public void SetSelect(bool isSelected)
	{
		this.select.gameObject.SetActive(isSelected);
	}

	/// <summary>
	/// Highlights only on a matching sub-level id, and then also hands this item to whichever of
	/// the level and expedition panels is active.
	/// </summary>
	public void CheckSelect(int selectLevel)
	{
		if (selectLevel == this.info.subLevelId)
		{
			this.SetSelect(true);
			if (FFrontEndHUD.Instance._levelPanel != null && FFrontEndHUD.Instance._levelPanel.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance.levelPanel.OnItemClick(this);
			}
			if (FFrontEndHUD.Instance._levelExpedition != null && FFrontEndHUD.Instance._levelExpedition.gameObject.activeSelf)
			{
				FFrontEndHUD.Instance._levelExpedition.OnItemClick(this);
			}
		}
		else
		{
			this.SetSelect(false);
		}
	}

	public void SetData(FSubLevel info, int index, int diffi = 1)
	{
		// isInit is set before the check, so the check runs only on the first call.
		if (!this.isInit)
		{
			this.isInit = true;
			if (!this.CheckCompoent())
			{
				return;
			}
		}
		// ShowBaseInfo must precede the others because it sets curLevel and idipPosBaseIndex.
		this.info = info;
		this.index = index;
		this.ShowBaseInfo(diffi);
		this.ShowStars();
		this.ShowLock();
		this.ShowFriends();
		this.ShowIDIP();
		this.curLevel.item.SetActive(true);
	}

	private void ShowBaseInfo(int diffi)
	{
		// Ids pack chapter and stage. For subLevelId 3002005 the chapter is 3 and subLevelId %
		// 1000 % 1000 is 5, so a normal title reads "3-5 " plus the name.
		int chapter = info.subLevelId / 1000000;
		this.title.text = chapter.ToString() + "-";
		if (this.info.isElite)
		{
			this.curLevel = this.level[1];
			this.level[0].item.SetActive(false);
			this.titlePos.x = -40f;
			this.lockPos.x = 32f;
			this.difficult.width = 271;
			this.icon.width = 272;
			this.select.width = 306;
			this.lockUp.width = 261;
			this.lockDown.width = 261;
			this.locakLine.width = 261;
			// Elite titles format the required sub-level's stage number through a table string
			// instead of their own.
			this.title.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), this.info.requiredSubLevelID % 1000 % 1000);
			this.idipPosBaseIndex = 3;
		}
		else
		{
			this.curLevel = this.level[0];
			this.level[1].item.SetActive(false);
			this.titlePos.x = -95f;
			this.lockPos.x = 0f;
			this.difficult.width = 333;
			this.icon.width = 334;
			this.select.width = 367;
			this.lockUp.width = 334;
			this.lockDown.width = 334;
			this.locakLine.width = 334;
			UILabel titleLabel = this.title;
			titleLabel.text += (this.info.subLevelId % 1000 % 1000).ToString() + " ";
			this.idipPosBaseIndex = 0;
		}
		FResourceMgr.Instance.LoadTexture(this.icon, this.info.icon);
		this.title.text += this.info.name;
		this.title.transform.localPosition = this.titlePos;
		this.lockFlag.transform.parent.localPosition = this.lockPos;
		// Difficulty 1 to 3 picks the background sprite and focus tint. Any other value keeps both
		// from the previous call; alpha stays at 1 from CheckCompoent.
		switch (diffi)
		{
		case 1:
			this.difficult.spriteName = "T_Level_putongbg_02";
			break;
		case 2:
			this.difficult.spriteName = "T_Level_JYbg_02";
			break;
		case 3:
			this.difficult.spriteName = "T_Level_KNbg_02";
			break;
		}
		switch (diffi)
		{
		case 1:
			this.colFocus.r = 0f;
			this.colFocus.g = 0.823f;
			this.colFocus.b = 1f;
			break;
		case 2:
			this.colFocus.r = 1f;
			this.colFocus.g = 0.705f;
			this.colFocus.b = 0f;
			break;
		case 3:
			this.colFocus.r = 1f;
			this.colFocus.g = 0.211f;
			this.colFocus.b = 0f;
			break;
		}
		for (int i = 0; i < this.focus.Length; i++)
		{
			this.focus[i].color = this.colFocus;
		}
	}

	private void ShowStars()
	{
		for (int i = 0; i < 3; i++)
		{
			this.stars[i].gameObject.SetActive(false);
		}
		int starNumInLevel = FGameRoot.Instance.levelMgr.GetStarNumInLevel(this.info.subLevelId);
		// Clamped because only three star sprites exist; zero or a negative count leaves all of
		// them hidden.
		starNumInLevel = Mathf.Min(3, starNumInLevel);
		for (int j = 0; j < starNumInLevel; j++)
		{
			this.stars[j].gameObject.SetActive(true);
		}
	}

	private void ShowLock()
	{
		// Both requirement lines start hidden. They appear only for a locked level that is not
		// server-forbidden, whose prerequisite sub-level exists and is unlocked, and whose
		// description record and active role data are found.
		bool isLocked = FGameRoot.Instance.levelMgr.GetLevelLock(this.info);
		GameObject levelLockLine = this.LockByLevelLabel.gameObject.transform.parent.gameObject;
		GameObject starLockLine = this.LockByStarLabel.gameObject.transform.parent.gameObject;
		levelLockLine.SetActive(false);
		starLockLine.SetActive(false);
		if (!this.info.isServerForbid && isLocked)
		{
			FSubLevel subLevel = FGameRoot.Instance.sectionMgr.GetSublevel(this.info.requiredSubLevelID);
			bool lacksStars = false;
			bool lacksLevel = false;
			if (subLevel != null && !FGameRoot.Instance.levelMgr.GetLevelLock(subLevel))
			{
				tdrStruct.ResSubLevelDesc resSubLevelDesc = FTableMgr.Instance.subLevelDescTable.FindRecord(this.info.subLevelId);
				if (resSubLevelDesc == null)
				{
					FDebug.LogError("!!!FTableMgr.Instance.subLevelDescTable.FindRecord(info.subLevelId) == null!!!");
				}
				else
				{
					int iRequireStarCnt = resSubLevelDesc.iRequireStarCnt;
					int iRequireLevel = resSubLevelDesc.iRequireLevel;
					FTempRoleData fTempRoleData = FRoleManager.Instance.FindSingleRoleData(FRoleManager.Instance.GetActiveRoleGID());
					if (fTempRoleData != null)
					{
						// Example: a record needing 30 stars and level 20, with 25 total stars and
						// role level 22, shows only the star line, at y 54.
						lacksStars = (iRequireStarCnt > FGameRoot.Instance.levelMgr.TotalStar);
						lacksLevel = (iRequireLevel > fTempRoleData.level);
						if (lacksStars)
						{
							this.LockByStarLabel.text = string.Format("{0}", iRequireStarCnt);
							starLockLine.SetActive(true);
							Vector3 localPosition = starLockLine.transform.localPosition;
							// y 25 when the level line is also shown, otherwise y 54.
							starLockLine.transform.localPosition = new Vector3(localPosition.x, (!lacksLevel) ? 54 : 25);
						}
						if (lacksLevel)
						{
							this.LockByLevelLabel.text = string.Format("{0}", iRequireLevel);
							levelLockLine.SetActive(true);
						}
					}
				}
			}
		}
		// The lock icon shows if the level is locked, server-forbidden or forbidden by
		// FForbidManager. Server-forbidden levels get the icon but no requirement lines.
		isLocked = (isLocked || this.info.isServerForbid);
		isLocked = (isLocked || FForbidManager.Instance.CheckLevelForbid(this.info.subLevelId));
		this.lockFlag.transform.parent.gameObject.SetActive(isLocked);
		// The first item in the list hides its arrow, and every later item shows it.
		if (this.index == 0)
		{
			this.curLevel.arrow.SetActive(false);
		}
		else
		{
			this.curLevel.arrow.SetActive(true);
		}
	}

	private void ShowFriends()
	{
		// All slots are hidden first so slots this level doesn't use stay hidden; at most
		// friend.Length friends are shown.
		for (int i = 0; i < this.friend.Length; i++)
		{
			this.friend[i].transform.parent.gameObject.SetActive(false);
		}
		List<FriendNewBaseInfo> friendLevels = FGameRoot.Instance.levelMgr.GetFriendLevels(this.info.subLevelId);
		if (friendLevels == null)
		{
			return;
		}
		int shownFriends = Mathf.Min(this.friend.Length, friendLevels.Count);
		for (int j = 0; j < shownFriends; j++)
		{
			int bGameVip = friendLevels[j].stRoleBaseInfo.bGameVip;
			if (friendLevels[j].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				bGameVip = FGlobalPlayerData.Instance.VipLevel;
				if (FGlobalPlayerData.Instance.IsShowGameVip)
				{
					bGameVip = 0;
				}
				MSDKUserMgr.Instance.GetSelfIcon(ref this.friend[j]);
			}
			else
			{
				MSDKUserMgr.Instance.GetUserIcon(friendLevels[j].ullGID.ToString(), ref this.friend[j]);
			}
			this.friend[j].transform.parent.gameObject.SetActive(true);
			// friendVip may be shorter than friend or contain nulls; those slots just get no VIP
			// badge.
			if (this.friendVip.Length > j && this.friendVip[j] != null)
			{
				if (bGameVip <= 0)
				{
					this.friendVip[j].gameObject.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					this.friendVip[j].gameObject.transform.parent.gameObject.SetActive(true);
					this.friendVip[j].text = bGameVip.ToString();
				}
			}
		}
	}

	private void OnLevelClick(GameObject btn)
	{
		// A forbidden level shows a tip and stops before selecting or opening the info panel.
		if (FForbidManager.Instance.CheckLevelForbid(this.info.subLevelId))
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(326), 2f, 0f, 0f);
			return;
		}
		this.CheckSelect(this.info.subLevelId);
		FFrontEndHUD.Instance.levelPanel.levelInfo.Show(this.info, this.index, this.title.text, true);
		FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_UILEVELSELECT_CHANGE, this.info.subLevelId, null);
	}

	private void OnFriendClick(GameObject btn)
	{
		// Fetched on each click, not cached from ShowFriends.
		List<FriendNewBaseInfo> friendLevels = FGameRoot.Instance.levelMgr.GetFriendLevels(this.info.subLevelId);
		if (FFrontEndHUD.Instance.LevelFriends)
		{
			FFrontEndHUD.Instance.LevelFriends.Show(friendLevels, this.title.text);
		}
	}

	public void ShowIDIP()
	{
		// Badges take slots in order from the base index, three-star first and then pass-level.
		// Example: an elite level with both events puts three-star at idipPos[3] and pass-level at
		// idipPos[4]. With only pass-level active, it takes idipPos[3].
		int posIndex = this.idipPosBaseIndex;
		if (FGameRoot.Instance.idipActiveMgr.CheckGetThreeStarsState(this.info.subLevelId))
		{
			this.idipThreeStars.gameObject.SetActive(true);
			// Reset to the zero-reward look first, so it stays that way if the activity is missing
			// or awards nothing. A diamond award wins over gold.
			this.idipThreeStars.Set(false, 0);
			if (posIndex < this.idipPos.Count)
			{
				this.idipThreeStars.transform.localPosition = this.idipPos[posIndex];
			}
			posIndex++;
			FIDIPActiveBase activity = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WF_ACTIVITY_THREE_STARS);
			if (activity != null)
			{
				int awardDiamond = activity.GetAwardDiamond(this.info.subLevelId);
				int awardGold = activity.GetAwardGold(this.info.subLevelId);
				if (awardDiamond > 0)
				{
					this.idipThreeStars.Set(true, awardDiamond);
				}
				else if (awardGold > 0)
				{
					this.idipThreeStars.Set(false, awardGold);
				}
			}
		}
		else
		{
			this.idipThreeStars.gameObject.SetActive(false);
		}
		if (FGameRoot.Instance.idipActiveMgr.CheckPassLevelState(this.info.subLevelId))
		{
			this.idipPassLevel.gameObject.SetActive(true);
			this.idipPassLevel.Set(false, 0);
			if (posIndex < this.idipPos.Count)
			{
				this.idipPassLevel.transform.localPosition = this.idipPos[posIndex];
			}
			posIndex++;
			FIDIPActiveBase activity = FGameRoot.Instance.idipActiveMgr.GetActivity(WFActivityType.WF_ACTIVITY_PASS_LEVEL);
			if (activity != null)
			{
				int awardDiamond = activity.GetAwardDiamond(this.info.subLevelId);
				int awardGold = activity.GetAwardGold(this.info.subLevelId);
				if (awardDiamond > 0)
				{
					this.idipPassLevel.Set(true, awardDiamond);
				}
				else if (awardGold > 0)
				{
					this.idipPassLevel.Set(false, awardGold);
				}
			}
		}
		else
		{
			this.idipPassLevel.gameObject.SetActive(false);
		}
	}
}
