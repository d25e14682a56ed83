/*
 * Fills one item slot with either an item or a title. SetData looks up the item description and
 * fills the icon, quality frame, coloured name and count. SetDataTitle hands the slot to
 * FTitleManager instead. Pressing the slot shows the matching tips, releasing it hides them, and
 * if HideTipsInDrag is set a drag beyond 20 units also hides them.
 */
using UnityEngine;
using System;

using tdrStruct;

public class FUIItem : MonoBehaviour
{
	public UILabel itemName;
	public UILabel itemNum;
	public UITexture itemIcon;
	public UITexture itemBKIcon;
	public UISprite itemType;
	[Tooltip("特殊道具标识")]
	public UISprite itemSpecial;
	public UISprite itemQuality;
	public UIEventListener itemEvent;
    [Tooltip("在拖拽中关闭Tips")]
    public bool HideTipsInDrag = false;

	[HideInInspector]
	public ResItemInfo res;

    [HideInInspector]
    public int quality;

    [HideInInspector]
    public int level;

	/// <summary>
	/// Updated only for item types 1 and 2, and passed to item tips.
	/// </summary>
	int revId = 0;
	
	Vector2 dragDelta;
    
    bool isTitleItem = false;
    int mTitleID = 0;

    private void Awake ()
    {
        if (itemEvent != null)
        {
            // The drag handler is wired only if HideTipsInDrag is set at Awake; setting it later
            // does not add the handler.
            itemEvent.onPress = OnItemPress;

            if ( HideTipsInDrag )
            {
                itemEvent.onDrag = OnItemDrag;
            }
        }

        if ( itemSpecial != null )
        {
            // The special marker stays hidden until SetSpecial shows it.
            itemSpecial.gameObject.SetActive(false);
        }
		
    }

	private void OnDestroy ()
	{
		if (itemEvent != null)
		{
			itemEvent.onPress = null;
		}
        if ( itemEvent != null )
        {
            itemEvent.onDrag = null;
        }
        if (itemIcon)
        {
            itemIcon.mainTexture = null;
        }
        if (itemBKIcon)
        {
            itemBKIcon.mainTexture = null;
        }
	}

	private void OnItemPress (GameObject go, bool isPressed)
	{
        if (HideTipsInDrag)
        {
            dragDelta.x = 0;
            dragDelta.y = 0;
        }
		FUIItemTips tips = GetItemTips();
		// Item tips take precedence over title tips; a release, or a press with neither item nor
		// title, hides the tips.
		if (isPressed && res != null)
		{
			if (tips)
			{
				tips.Show(res.iItemResId, go.transform, revId, quality);
			}
		}
        else if(isPressed && isTitleItem)
        {
            if (tips)
            {
                tips.ShowTitle(mTitleID,go.transform);
            }
        }
        else
        {
			if (tips)
			{
				tips.Hide();
			}
        }
	}
    private void OnItemDrag(GameObject go, Vector2 delta)
    {
        if(HideTipsInDrag)
        {
            FUIItemTips tips = GetItemTips();
            if (tips == null || tips.gameObject.activeSelf == false )
	        {
		        return;
	        }
            dragDelta += delta;
            // Example: drag steps (12,0) then (10,5) add up to (22,5), so x passes 20 and the tips
            // hide.
            if (Math.Abs(dragDelta.x) > 20 ||  Math.Abs(dragDelta.y) > 20)
            {
                tips.Hide();
            }
        }
    }
	private FUIItemTips GetItemTips ()
	{
		// FFrontEndHUD is preferred when both HUDs exist.
		if (FFrontEndHUD.Instance != null)
		{
			return FFrontEndHUD.Instance.ItemTips;
		}
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			return FPlayerController.Instance.myHUD.itemTips;
		}
		return null;
	}
	
	/// <summary>
	/// 刷新表格数据，不刷表格设置false
	/// </summary>
	public bool SetData (int resId, int revId = 0, int num = 0, int numType = 0, int qual = -1)
	{
		// On failure, res becomes null while the rest of the slot keeps its previous state.
		res = FTableMgr.Instance.itemDescTable.FindRecord(resId);
		
		if (res == null)
		{
			return false;
		}

        isTitleItem = false;
        mTitleID = 0;

		string iconName = null;
        quality = -1;
        level = -1;

        // For type 4, subtypes below 5 take their icon from the iComposeID item, and others use
        // their own; quality and level come from the compose rev record when one is set.
        if (res.iType == 4)
        {
            if (itemType)
            {
                itemType.gameObject.SetActive(true);
            }

			ResItemInfo resTemp = null;
			if(res.iSubType < 5)
			{
				resTemp = FTableMgr.Instance.itemDescTable.FindRecord(res.iComposeID);
			}
			else
			{
				resTemp = res;
			}
			
            if (resTemp != null)
            {
                iconName = FTableMgr.BytesToString(ref resTemp.szSmallIconPath);
            }
            if (res.iComposeRevID != 0)
            {
                ResItemRevInfo revRes = FTableMgr.Instance.itemIDRevTable.FindRecord(res.iComposeRevID);
                if(revRes != null)
                {
                    quality = revRes.iQuality;
                    level = revRes.iLevel;
                }
            }
        }
        else
        {
            if (itemType)
            {
                itemType.gameObject.SetActive(false);
            }
            iconName = FTableMgr.BytesToString(ref res.szSmallIconPath);
        }
        // Types 1 and 2 read quality from the rev record when revId is non-zero, otherwise from
        // the weapon or lansquenet table. Other types fall back to a colour-based quality only if
        // nothing has set it yet.
        switch (res.iType)
        {
            case 1:
                this.revId = revId;
                if (revId != 0)
                {
                    ResItemRevInfo revRes = FTableMgr.Instance.itemIDRevTable.FindRecord(revId);
                    if(revRes != null)
                    {
                        quality = revRes.iQuality;
                        level = revRes.iLevel;
                    }
                }
                else
                {
                    ResWeaponType ret = FTableMgr.Instance.weaponTypeTable.FindRecord(resId);
                    if (ret != null)
                    {
                        quality = ret.iWeaponQuality;
                    }
                }
                break;
            case 2:
                this.revId = revId;
                if (revId != 0)
                {
                    ResItemRevInfo revRes = FTableMgr.Instance.itemIDRevTable.FindRecord(revId);
                    if (revRes != null)
                    {
                        quality = revRes.iQuality;
                        level = revRes.iLevel;
                    }
                }
                else
                {
                    ResLansquenetBase lansRes = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
                    if (lansRes != null)
                    {
                        quality = lansRes.iInitQuality;
                    }
                }
                break;
            default:
                if (quality < 0)
                {
                    quality = StorageModule.Instance.GetItemQualityByColor(res.iColor);
                }
                break;
        }

        FResourceMgr.Instance.LoadTexture(itemIcon, iconName);
		if (itemBKIcon)
		{
			itemBKIcon.gameObject.SetActive(false);
		}
		
		//如果有指定的品质，则强制改变品质
		if(qual > 0)
		{
			quality = qual;
		}
		int colorIndex = res.iColor;
		// A quality at or below 0 falls back to the item's own iColor for the frame and name
		// colour.
		if (quality > 0)
		{
			colorIndex = StorageModule.Instance.GetColorIndexByQuality(quality);
		}

        // 品质
        if (itemQuality)
        {
            itemQuality.enabled = true;
            itemQuality.spriteName = StorageModule.Instance.GetQualityBgImg(colorIndex);
        }
        // 名字
		if (itemName)
		{
			itemName.text = FTableMgr.BytesToString(ref res.szItemName);
            itemName.color = StorageModule.Instance.GetColorVaule(colorIndex);
		}
        // 数量
		if (itemNum)
		{
			// Example: num 5 shows "5" for numType 0 and "x5" for any other value.
			if (numType == 0)
			{
				itemNum.text = num.ToString();
			}
			else
			{
				itemNum.text = "x" + num.ToString();
			}
		}

        this.gameObject.SetActive(true);

        return true;
	}

    /// <summary>
    /// 设置称号信息
    /// </summary>
    public bool SetDataTitle(int resID)
    {
        ResTitleCfg tCfg = FTitleManager.Instance.GetTitleLocalCfg(resID);
        if (null == tCfg)
            return false;
        // res is cleared so that a press shows title tips rather than item tips.
        res = null;
        isTitleItem = true;
        mTitleID = resID;
        FTitleManager.Instance.SetUITitleInfo(resID, itemName, itemIcon, itemBKIcon);

        if (itemQuality)
        {
            itemQuality.enabled = false;
        }
        if (itemType)
        {
            itemType.gameObject.SetActive(false);
        }
        if (itemNum)
        {
            itemNum.text = "1";
        }

        this.gameObject.SetActive(true);

        return true;
    }

    public void SetSpecial ( bool isSpecial )
    {
        if ( this.itemSpecial != null )
        {
            // Does nothing when itemSpecial is not assigned.
            itemSpecial.gameObject.SetActive(isSpecial);
        }
    }
	
}
