/*
 * Shows one kind of consumable item in a storage grid cell and forwards clicks on it. SetPropsInfo
 * looks the item kind up by resource ID, fills the name, count, icon, quality colours and the
 * "new" tip, then stores the consume data and resource ID that the other methods read. OnClickSlot
 * and OnClickSubCount pass the slot to whichever delegates the owning panel assigned. OnClickSlot
 * also clears the item's new-material flag and refreshes the tips, so SetPropsInfo must have
 * succeeded first or these calls run with resource ID 0.
 */
using UnityEngine;
/// <summary>
/// Storage props slot.
/// 道具UI格子
/// </summary>
public class FUIStoragePropsSlot : MonoBehaviour
{
    /// <summary>Sub-kinds of consume items (the item table's iSubType) the selection panel lists per mode.</summary>
    public enum PropsType
    {
        Weapon_PingJiJuan = 1,
        Vehicle = 2,
        Lansquenet_EXP = 3,
    }

    #region Public variables.

    [Tooltip("道具的图标")]
    public UITexture propsIcon;

    [Tooltip("道具的名称")]
    public UILabel propsName;

    [Tooltip("道具的数量")]
    public UILabel propsCount;

    [Tooltip("武器的状态")]
    public UILabel propsState;

    [Tooltip("道具的选择状态")]
    public UIToggle toggleCheck;

    public GameObject toggleCheckSprite;
    public GameObject toggleUnCheckSprite;

    [Tooltip("道具数量的减少")]
    public UIButton propsCountSub;

    [Tooltip("道具的品阶")]
    public UISprite propsQuality;

    public UISprite propsQualityCorner;

    [Tooltip("材料标签")]
    public UILabel LabelTip;

    /// <summary>
    /// Listeners get the slot itself, so they can read GetPropResID or mBaseProp from it.
    /// </summary>
    public delegate void ParamDelegate(FUIStoragePropsSlot slot);
    [HideInInspector]
    public ParamDelegate onClickSlot = null;
    [HideInInspector]
    public ParamDelegate onPropsCountChange = null;

    #endregion
    #region Private variables.
    // 此种类道具
    [HideInInspector]
    public FBaseProp mBaseProp = null;
    // 里面某一件道具的ID
    private int mPropsResID = 0;
    #endregion

    #region Mono behaviour

    /// <summary>
    /// Drops the listener delegates, the prop reference and the icon texture, so the destroyed slot
    /// keeps none of them reachable.
    /// </summary>
    private void OnDestroy()
    {
        onClickSlot = null;
        onPropsCountChange = null;

        mBaseProp = null;

        if (propsIcon != null)
        {
            propsIcon.mainTexture = null;
        }
    }

    #endregion

    #region Public methods

    public int GetPropResID()
    {
        return mPropsResID;
    }

    /// <summary>
    /// The listener runs first. Then the new flag for mPropsResID is removed, SetPropsTip re-reads
    /// that flag so the label hides, and the main panel recounts its storage tips.
    /// </summary>
    public void OnClickSlot()
    {
        if (onClickSlot != null)
        {
            onClickSlot(this);
        }

        StorageModule.Instance.RemoveNewMaterial(mPropsResID);
        this.SetPropsTip(mPropsResID);
        FFrontEndHUD.Instance.uiStorageMainPanel.RefreshStorageTips();
    }

    /// <summary>
    /// Only forwards to the listener, which decides how the selected count changes.
    /// </summary>
    public void OnClickSubCount()
    {
        if (onPropsCountChange != null)
        {
            onPropsCountChange(this);
        }
    }

    /// <summary>
    /// Sets the props info.
    /// </summary>
    /// <returns><c>true</c>, if props info was set, <c>false</c> otherwise.</returns>
    /// <param name="nItemResID">Item res ID.</param>
    public bool SetPropsInfo(int nItemResID, bool isToggle = false, int nCheckCount = 0)
    {
        // 通过ResID获取一种道具，而不是某一件道具
        FBaseProp mBaseProp = StorageModule.Instance.GetBasePropInfoByResID(nItemResID);
        // Returning before any widget is touched leaves the slot's previous display and stored
        // resource ID unchanged.
        if (mBaseProp == null)
        {
            return false;
        }

        // ResItem desc
        tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(mBaseProp.resID);
        if (null == itemInfo)
        {
            return false;
        }

        if (propsName != null)
        {
            propsName.text = FTableMgr.BytesToString(ref itemInfo.szItemName);
        }

        if (propsCount != null)
        {
            // Large stacks are capped for display, e.g. 1200 shows "999+" while 999 shows "999".
            // SetSlotCheckToggle may later overwrite this text with "checked/total".
            if (mBaseProp.count > 999)
            {
                propsCount.text = "999+";
            }
            else
            {
                propsCount.text = mBaseProp.count.ToString();
            }
        }

        if (propsIcon != null)
        {
            string strIconPath = FTableMgr.BytesToString(ref itemInfo.szSmallIconPath);
            // An empty path leaves whatever texture the widget already had.
            if (!string.IsNullOrEmpty(strIconPath))
            {
                FResourceMgr.Instance.LoadTexture(propsIcon, strIconPath);
            }
        }

        if (propsState != null)
        {
            propsState.gameObject.SetActive(false);
        }


        // 道具数据，必须保存
        this.mBaseProp = StorageModule.Instance.GetConsumeInfo(nItemResID);
        // The field is filled from GetConsumeInfo, not from the lookup above. It must be set
        // before SetSlotCheckToggle, which reads mBaseProp.count.
        this.mPropsResID = nItemResID;

        SetSlotCheckToggle(isToggle, nCheckCount);
        SetPropsQuality(itemInfo.iColor);
        SetPropsTip(nItemResID);

        return true;
    }

    /// <summary>
    /// Sets the slot check toggle.
    /// </summary>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    private void SetSlotCheckToggle(bool isActive, int nCheckCount)
    {
        // Both sprites are hidden first so at most one is visible afterwards. If propsCountSub is
        // unassigned, neither sprite shows even in toggle mode.
        if (toggleCheckSprite)
        {
            toggleCheckSprite.SetActive(false);
        }
        if (toggleUnCheckSprite)
        {
            toggleUnCheckSprite.SetActive(false);
        }

        if (isActive)
        {
            if (propsCountSub)
            {
                // A positive checked count shows the check sprite and the subtract button and
                // rewrites the count as checked over owned, e.g. 3 checked of 10 gives "3/10".
                if (nCheckCount > 0)
                {
                    propsCountSub.gameObject.SetActive(true);
                    if (toggleCheckSprite)
                    {
                        toggleCheckSprite.SetActive(true);
                    }
                    if (propsCount != null)
                    {
                        propsCount.text = nCheckCount.ToString() + "/" + mBaseProp.count.ToString();
                    }
                }
                else
                {
                    if (toggleUnCheckSprite)
                    {
                        toggleUnCheckSprite.SetActive(true);
                    }
                    propsCountSub.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (propsCountSub)
            {
                propsCountSub.gameObject.SetActive(false);
            }
        }
    }

    private void SetPropsQuality(int iColor)
    {
        // Both widgets must be assigned. If either is missing, neither the corner sprite nor the
        // name colour changes.
        if (propsQualityCorner != null && propsName != null)
        {
            propsQualityCorner.spriteName = StorageModule.Instance.GetQualityBgImg(iColor);
            propsName.color = StorageModule.Instance.GetColorVaule(iColor);
        }
    }

    /// <summary>
    /// Sets the props tip.
    /// 设置材料的标签
    /// </summary>
    private void SetPropsTip(int nResID)
    {
        if (LabelTip == null)
        {
            return;
        }

        // 关闭tip标签
        LabelTip.gameObject.SetActive(false);


        // 如果当前类型材料为新获得的
        if (StorageModule.Instance.IsNewMaterial(nResID))
        {
            LabelTip.gameObject.SetActive(true);
            LabelTip.text = FTableMgr.Instance.GetPopMsgStr(602);
        }
    }
    #endregion
}
