/*
 * Drives one cell in a grid of mercenary entries. SetLansquenetBookItemInfo looks up the record by
 * id and toggles the owned and not-owned objects. It then draws the quality frame and the row of
 * tier icons, followed by the name, the weapon-type sprite and the portrait. A click on the cell
 * hands the stored record to the achievement panel's book view to open its detail. OnDestroy
 * unloads the portrait texture if one was set.
 */
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// 成就副本中的对象
/// </summary>
public class FLansquenetBookItem : MonoBehaviour
{
    /// <summary>
    /// Three pairs of tier icon sprites, each with a lit name and a dark name. The flag type picks
    /// the pair, and the flag count decides how many slots get the lit one.
    /// </summary>
    private const string LvlIconStartName       = "T_Icon_Label_04";
    private const string LvlIconStartDarkName   = "T_Icon_Label_05";
    private const string LvlIconMoonName        = "T_Icon_Label_06";
    private const string LvlIconMoonDarkName    = "T_Icon_Label_07";
    private const string LvlIconSunName         = "T_Icon_Label_08";
    private const string LvlIconSunDarkName     = "T_Icon_Label_09";

	/// <summary>
	/// 雇佣兵的图标
	/// </summary>
	[Tooltip("角色的图标")]
	public UITexture			playerIcon;

	/// <summary>
	/// 雇佣兵的姓名
	/// </summary>
	[Tooltip("角色的名称")]
	public UILabel				playerName;

	/// <summary>
	/// 雇佣兵的类型
	/// </summary>
	[Tooltip("角色的类型图标")]
	public UISprite				playerTypeIcon;

	/// <summary>
	/// 雇佣兵的星级
	/// </summary>
	[Tooltip("角色的星级图标")]
	public UISprite[]			playerLvlIcons;

	/// <summary>
	/// 雇佣兵的品质
	/// </summary>
	[Tooltip("角色底部的彩色边框")]
	public UISprite				playerQuality;
	public UISprite				playerQualityCorner;

	/// <summary>
	/// 雇佣兵未拥有时的显示状态
	/// </summary>
	[Tooltip("佣兵未拥有的遮罩")]
	public GameObject			DisableStateMask;

	[Tooltip("佣兵未拥有")]
	public GameObject			lansquenetOwened;
	[Tooltip("佣兵已拥有")]
	public GameObject			lansquenetNotOwen;

	/// <summary>
	/// 玩家数据
	/// </summary>
	private ResLansquenetBase	lansquenetInfo = null;

	void Awake()
	{
        // The click uses whatever record the latest successful lookup stored. Before any lookup it
        // passes null.
        UIEventListener.Get(this.gameObject).onClick = this.OnLansquenetBookItemClick;
    }

	void OnDestroy()
	{
        if (playerIcon.mainTexture != null)
        {
            Resources.UnloadAsset(playerIcon.mainTexture);
            playerIcon.mainTexture = null;
        }
    }

	/// <summary>
	/// 点击成就副本某个角色（展示本人的所有成就角色）
	/// </summary>
	/// <param name="go"></param>
	private void OnLansquenetBookItemClick(GameObject go)
	{

        // Each link in the HUD chain is checked because the achievement panel or its book view may
        // not exist when the cell is clicked.
        if (null != FFrontEndHUD.Instance && null != FFrontEndHUD.Instance.achievementPanel && null != FFrontEndHUD.Instance.achievementPanel.bookView)
        {
            FFrontEndHUD.Instance.achievementPanel.bookView.ShowLanquenetDetail(lansquenetInfo);
        }
    }

	

	#region 设置Book显示项info
	public bool SetLansquenetBookItemInfo(int lansId,bool isOwened = false)
	{
		// Returns false and logs the id when the table has no such record, leaving the cell's
		// widgets untouched.
		lansquenetInfo = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansId);
		if (lansquenetInfo == null)
		{
			FFileLogger.LogError("FLansquenetBookItem::SetPlayerInfo() lansquenetInfo is null, resId:" + lansId);
			return false;
		}
		if (DisableStateMask)
        {
            // The three ownership objects are toggled only when the mask is assigned.
            DisableStateMask.SetActive(!isOwened);
            lansquenetOwened.SetActive(isOwened);
            lansquenetNotOwen.SetActive(!isOwened);
		}
		// Quality is applied first. If it fails, the name, type icon and portrait are not updated
		// and the call returns false.
		if (!SetLansquenetBookItemQuality(lansquenetInfo.iMaxQuality))
		{
			return false;
		}
		if (!SetLansquenetBookItemBase(lansquenetInfo))
		{
			return false;
		}
		return true;
	}

	private bool SetLansquenetBookItemBase(ResLansquenetBase lansInfo)
	{
		if (playerName != null)
		{
			playerName.text = FTableMgr.BytesToString(ref lansInfo.szDisplayName);
		}

		if (playerTypeIcon != null)
		{
			// iWeaponType is treated as 1-based, so type 1 reads mWeaponTypeFlag[0].
			playerTypeIcon.spriteName = FWeaponUtil.mWeaponTypeFlag[lansInfo.iWeaponType - 1];
		}

		if (playerIcon != null)
		{
			FUICommon.SetMainRoleIcon(lansInfo.iID, playerIcon);
		}

		return true;
	}

	private bool SetLansquenetBookItemQuality(int iQuality)
	{
		int    iFlagType = 0;
        int    flagNum   = 0;

		//设置角色边框的颜色
		if (playerQuality != null)
		{
			string colorDesc;
			int colorLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(iQuality, out colorDesc);
			FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(iQuality, out iFlagType,out flagNum);

			// The colour level is appended to the sprite names: level 2 gives T_Icon_Quality_02
			// for the frame and T_Icon_Quality_02_1 for the corner.
			playerQuality.spriteName = "T_Icon_Quality_0" + colorLevel;
            playerQualityCorner.spriteName = "T_Icon_Quality_0" + colorLevel + "_1";
        }
        
        // If playerQuality is unassigned, the flag type and count stay 0, so every tier slot gets
        // the dark first-pair icon.
        string iconName     = string.Empty;
        string iconDarkName = string.Empty;
        if (iFlagType == 0)
        {
            iconName        = LvlIconStartName;
            iconDarkName    = LvlIconStartDarkName;
        }
        else if (iFlagType == 1)
        {
            iconName        = LvlIconMoonName;
            iconDarkName    = LvlIconMoonDarkName;
        }
        else if (iFlagType == 2)
        {
            iconName        = LvlIconSunName;
            iconDarkName    = LvlIconSunDarkName;
        }
        else
        {
            // Any flag type other than 0, 1 or 2 makes the whole setup fail.
            return false;
        }

		//设置角色的星级
		for (int i = 0; i < playerLvlIcons.Length; ++i)
		{
			// With flagNum 3 and five slots, slots 0 to 2 get the lit icon and slots 3 and 4 get
			// the dark one.
			if (i < flagNum)
			{
				playerLvlIcons[i].spriteName = iconName;
			}
			else
			{
				playerLvlIcons[i].spriteName = iconDarkName;
			}
		}
		return true;
	}
	#endregion
}
