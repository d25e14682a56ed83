/*
 * Shows one weapon's fragment collection in a list slot. SetFragileData reads the owned fragment
 * count and the weapon type record, then fills the progress text and slider, the name, the quality
 * sprite, the type label and the weapon-type icon. A click is passed on to onClickSlot together
 * with the slot itself, and SetToggle sets its selection from outside.
 */
using UnityEngine;

public class FUIStorageFragileSlot : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelType;
    public UILabel labelNameEx;
    public UISprite spFragileType;
    public UISprite spWeaponType;
    public UISprite spQualityColor;
    public UISlider sdProgress;
    public UILabel labelProgress;

    public delegate void ParamDelegate(FUIStorageFragileSlot slot);

    [HideInInspector]
    public ParamDelegate onClickSlot;

    protected UIToggle toggle;
    /// <summary>
    /// Plain integer tag set and read through Data; the slot itself never reads it.
    /// </summary>
    protected int data;

    protected tdrStruct.WeaponComposeDetail targetComposeDetail;

    public int Data
    {
        set { data = value; }
        get { return data; }
    }

    public tdrStruct.WeaponComposeDetail TargetComposeDetail
    {
        get { return targetComposeDetail; }
    }

    void Awake()
    {
        toggle = GetComponent<UIToggle>();
        UIEventListener.Get(gameObject).onClick = OnClickSlot;
    }

    public void SetFragileData(int fragileID, tdrStruct.WeaponComposeDetail composeDetail)
    {
        // Stored before any lookup, so TargetComposeDetail is set even when the weapon type is
        // missing and nothing else is drawn.
        this.targetComposeDetail = composeDetail;

        //碎片信息
        int iHaveCount = 0;
        FFragileProp pFragileProp = StorageModule.Instance.GetFragileInfo(fragileID);
        if (pFragileProp != null)
        {
            iHaveCount = pFragileProp.count;
        }

        tdrStruct.ResWeaponType pWeaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(composeDetail.iResID);
        if (pWeaponType == null) return;

        #region <<< 碎片进度 >>>

        int iFragileNeed = composeDetail.iNeedRawCount;
        string iProgress = iHaveCount.ToString() + "/" + iFragileNeed.ToString();
        SetProgress(iProgress);

        // For example, 3 owned of 10 needed gives a value of 0.3; a need of zero or less shows as
        // full so the division never runs.
        if (sdProgress)
        {
            if (iFragileNeed <= 0)
            {
                sdProgress.value = 1.0f;
            }
            else
            {
                sdProgress.value = (float)iHaveCount / iFragileNeed;
            }
        }

        #endregion <<< 碎片进度 >>>

        #region <<< 碎片名称 >>>

        string szWeaponName = FTableMgr.BytesToString(ref pWeaponType.szWeaponName);
        SetName(szWeaponName);
        SetQualityColor(composeDetail.iResID, composeDetail.iRevID);

        string szFragileType = string.Empty;
        // Stays -1 when the item description is missing, so the switch leaves the type text empty.
        int iWeaponType = -1;
        tdrStruct.ResItemInfo pResItemInfo = StorageModule.Instance.GetLocalItemDescByResID(fragileID);
        if(pResItemInfo != null)
        {
            iWeaponType = pResItemInfo.iSubType;
        }
        
        // Each of the four asset sub-types picks its own entry (index 1 to 4) of mWeaponTypeStr as
        // a message ID; any other sub-type clears the label to empty.
        switch (iWeaponType)
        {
            case (int)assetType.ASSET_QIANGTYPE:
                szFragileType = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.mWeaponTypeStr[1]);
                break;
            case (int)assetType.ASSET_PITYPE:
                szFragileType = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.mWeaponTypeStr[2]);
                break;
            case (int)assetType.ASSET_GUNTYPE:
                szFragileType = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.mWeaponTypeStr[3]);
                break;
            case (int)assetType.ASSET_SNIPERTYPE:
                szFragileType = FTableMgr.Instance.GetPopMsgStr(FWeaponUtil.mWeaponTypeStr[4]);
                break;
            default:
                break;
        }
        if (labelType) 
        {
            labelType.text = szFragileType;
        }

        if (spWeaponType)
        {
            // The table's weapon type starts at 1 while the flag array starts at 0, so type 1 uses
            // index 0.
            spWeaponType.spriteName = FWeaponUtil.mWeaponTypeFlag[pWeaponType.iWeaponType - 1];
        }

        #endregion <<< 碎片名称 >>>
    }

    public void OnClickSlot(GameObject ob)
    {
        if (onClickSlot != null)
            onClickSlot(this);
    }

    public void SetName(string name)
    {
        if (labelName)
        {
            labelName.text = name;
        }
    }

    public void SetNameEx(string name)
    {
        if (labelNameEx)
        {
            labelNameEx.text = name;
        }
    }

    public void SetProgress(string progress)
    {
        if (labelProgress)
        {
            labelProgress.text = progress;
        }
    }

    public void SetLabelType(string type)
    {
        if (labelType)
        {
            labelType.text = type;
        }
    }

    /// <summary>
    /// Fetches the toggle again if it was never found, because SetToggle may run before Awake.
    /// </summary>
    public void SetToggle(bool state) 
    {
        if (toggle == null)
        {
            toggle = GetComponent<UIToggle>();
        }

        if (toggle == null)
        {
            return;
        }

        if (state)
        {
            toggle.value = true;
        }
        else
        {
            // Unchecking is briefly allowed even when the toggle's group would otherwise require
            // one option to stay checked, and the rule is restored right after.
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }
    }

    public void SetQualityColor(int resid, int revid)
    {
        // Uses the weapon at level 1, revised by revid, and overwrites the out name with its own
        // sprite name: quality level 3 gives "T_Icon_pvppinzhi_03". If no detail is found, the
        // sprite name is set to empty.
        WeaponDetail_TssSdt pWeaponDetail = FWeaponUtil.Instance.GetWeaponLevelDetail(resid, 1 , 0, false);

        FWeaponUtil.Instance.ReviseWeaponDetail(pWeaponDetail, revid);

        string szImgName = string.Empty;
        if (pWeaponDetail != null)
        {
            int iQualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(pWeaponDetail.bQuality, out szImgName);
            szImgName = "T_Icon_pvppinzhi_0" + iQualityLevel.ToString();
        }

        if (spQualityColor)
        {
            spQualityColor.spriteName = szImgName;
        }
    }
}
