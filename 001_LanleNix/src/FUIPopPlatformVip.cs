/*
 * Drives the platform VIP popup: it picks a widget per login platform, sets button captions and
 * purchase actions from the player's platform level bits, and shows item-package tips. Awake
 * registers the panel with FFrontEndHUD, pre-builds the tip's item slots and hides the panel.
 * ShowPlatVipDlg then reveals it. Pressing a package button reads a shop record and passes its
 * items to OnShowPackageTip. That method fills the slots, sets the headline, resizes the
 * background and positions the tip; releasing the button hides it. A FUNC_gamecenter_action event
 * re-runs ShowPlatVipDlg while the panel is active.
 */
using UnityEngine;
using tsf4g_tdr_csharp;
using tdrStruct;
using System;


public class FUIPopPlatformVip : MonoBehaviour, IEventListener
{

    protected System.Collections.Generic.List<FUIButton> listPackageSlots;
    /// <summary>
    /// Number of slots pre-built in Awake and the most items a tip can show.
    /// </summary>
    protected const int MAX_PACKAGE_NUM = 1 + 5;
    public GameObject          QQWidget;
    public GameObject          WXWidget;
    public GameObject          GuestWidget;

	public UIGrid gdPackage;
	public FUIButton packageSlotPrefab;
	public Transform tipPackage;

    public UILabel spBtPlatVip;
    public UILabel spBtPlatSuperVip;
	protected UIWidget tipBkWidget;

    public UILabel labelPkgQQVip;
    public UILabel labelPkgQQSVip;
	public UILabel labelTipPackageType;

    public UIButton btnPlatVip;
    public UIButton btnPlatFreshmanVip;
    public UIButton btnPlatSVip;
    public UIButton btnPlatFreshmanSVip;

    //1.6 GameCenter
    public GameObject newQQTitle;
    public GameObject oldQQTitle;
    public FToggleBtn title_qqtoggle;
    public UILabel labelGameCenterReward1;
    public UILabel labelGameCenterReward2;
    public GameObject title_qqvip;
    public GameObject title_qqgc;
    public GameObject content_qqvip;
    public GameObject content_qqgc;

    /// <summary>
    /// Chooses which headline format OnShowPackageTip writes into labelTipPackageType.
    /// </summary>
    protected enum QQPackageType
    {
        QQPackage_VIP_Open = 0,   //VIP开通礼包
        QQPackage_VIP_Freshman,   //VIP新手礼包
        QQPackage_SVIP_Open,      //SVIP开通礼包
        QQPackage_SVIP_Freshman,  //SVIP新手礼包
    };

    private System.Collections.Generic.List<tdrStruct.ResShopCfgItem> listVipItems = new System.Collections.Generic.List<tdrStruct.ResShopCfgItem>();

    void Awake()
    {
		if( null != FFrontEndHUD.Instance )
		{
			// Cleared again in OnDestroy so the HUD does not keep a destroyed panel.
			FFrontEndHUD.Instance.popPlatformVipPanel = this;
		}

		if( tipPackage )
		{
			// The background resized in OnShowPackageTip; if child "BK" is missing, tipBkWidget
			// stays null and resizing is skipped.
			Transform trInfo = tipPackage.FindChild("BK");
			if( trInfo )
			{
				tipBkWidget = trInfo.GetComponent<UIWidget>();
			}
		}


        listPackageSlots = new System.Collections.Generic.List<FUIButton>();
		GameObject goSlot = null;
		FUIButton slotButton = null;
		// Slots whose prefab copy lacks an FUIButton are left out, and no slots are built without
		// a grid, so listPackageSlots can hold fewer than MAX_PACKAGE_NUM entries.
		for( int idx = 0;idx< MAX_PACKAGE_NUM;++idx )
		{
            if ( gdPackage == null )
            {
				break;
			}
			
			goSlot = NGUITools.AddChild(gdPackage.gameObject, packageSlotPrefab.gameObject);
			
			if( null == goSlot )
			{
				continue;
			}
			goSlot.SetActive(true);

			goSlot.name = idx.ToString();
			slotButton = goSlot.GetComponent<FUIButton>();
			if( null == slotButton )
			{
				continue;
			}
			
			listPackageSlots.Add(slotButton);
		}

        // Assigning onClick replaces any handler already on the toggle instead of adding to it.
        UIEventListener.Get(title_qqtoggle.gameObject).onClick = this.OnQQVIP_GC_ToggleClick;
        // The panel starts hidden until ShowPlatVipDlg activates it.
        gameObject.SetActive(false);
        //1.6
        labelGameCenterReward1.text = FTableMgr.Instance.GetPopMsgStr(921);
        labelGameCenterReward2.text = FTableMgr.Instance.GetPopMsgStr(922);
    }

	// Use this for initialization
	void Start () 
    {
        // Paired with DetachEvent in OnDestroy.
        AttachEvent();

        if (btnPlatVip)
        {
            // Bound to onPress rather than onClick so each handler gets both the press (state
            // true) and the release (state false).
            UIEventListener.Get(btnPlatVip.gameObject).onPress = OnBtnPlatVipPackagePressed;
        }
        if (btnPlatFreshmanVip)
        {
            UIEventListener.Get(btnPlatFreshmanVip.gameObject).onPress = OnBtnPlatVipFreshmanPackagePressed;
        }
        if (btnPlatSVip)
        {
            UIEventListener.Get(btnPlatSVip.gameObject).onPress = OnBtnPlatSuperVipPackagePressed;
        }
        if (btnPlatFreshmanSVip)
        {
            UIEventListener.Get(btnPlatFreshmanSVip.gameObject).onPress = OnBtnPlatSuperVipFreshmanPackagePressed;
        }
	}
	
	void OnDestroy()
	{
		if (null != FFrontEndHUD.Instance)
		{
			FFrontEndHUD.Instance.popPlatformVipPanel = null;
		}

        DetachEvent();
	}

    #region  EventHandler

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow( this, FEventDefine.FUNC_gamecenter_action );
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow( this, FEventDefine.FUNC_gamecenter_action );
    }

    /// <summary>
    /// Returns 0 for every event key.
    /// </summary>
    public int GetListenerPriority(UInt32 eventKey)
    {
		//参考FEvents::Event_Priority
		return 0;
    }


    #endregion // EventHandler

    #region Logical

    public void ShowPlatVipDlg()
    {
        // Without login info the panel stays in its current state and is not shown.
        if (null == MSDK.Instance.loginRetInfo)
        {
            return;
        }

        gameObject.SetActive(true);

        // All three widgets are hidden first, so at most one is visible afterward; platforms other
        // than these three show none.
        WXWidget.SetActive(false);
        QQWidget.SetActive(false);
        GuestWidget.SetActive(false);

        if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            WXWidget.SetActive(true);
        }
        else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
        {
            QQWidget.SetActive(true);

            this.SetBtnLableText();

            if (tipPackage)
            {
				tipPackage.gameObject.SetActive( false );
			}


			//1.6 游戏中心临时屏蔽
            if (FGlobalMiscData.Instance.CheckFuncForbid((int)SER_isForbid_Func.Forbid_Func_Cannot_Enter_Gamecenter) || 
                FGlobalMiscData.Instance.CheckFuncLock(( int )POP_FUNC.POP_FUNC_GAMECENTER))
            {
                oldQQTitle.SetActive(true);
                newQQTitle.SetActive(false);
                content_qqgc.SetActive(false);
                content_qqvip.SetActive(true);
            }
		}
        else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Guest)
        {
            GuestWidget.SetActive(true);
        }
    }

	//设置按顿上的文字
    protected void SetBtnLableText()
    {
        // All four labels must be assigned, or no caption is changed.
        if ((null == spBtPlatVip) || (null == spBtPlatSuperVip))
        {
            return;
        }

        if ((null == labelPkgQQVip) || (null == labelPkgQQSVip))
        {
            return;
        }

        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.QQ:
                int platLevel = FGlobalPlayerData.Instance.PlatformLevel;
                // Bit 2 marks the super level and bit 1 the plain VIP level, as the inline
                // comments label them. Example: platLevel 3 has both bits, so both package labels
                // get message 269, with button texts 700473 and 700474.
                if ((platLevel & 2) != 0)  // is super
                {
                    if ((platLevel & 1) != 0)  // is vip
                    {
                        labelPkgQQVip.text = FTableMgr.Instance.GetPopMsgStr(269);
                        spBtPlatVip.text = FTableMgr.Instance.GetPopMsgStr(700473);
                    }
                    else  // is not vip
                    {
                        labelPkgQQVip.text = FTableMgr.Instance.GetPopMsgStr(268);
                        spBtPlatVip.text = FTableMgr.Instance.GetPopMsgStr(700471);
                    }

                    labelPkgQQSVip.text = FTableMgr.Instance.GetPopMsgStr(269);
                    spBtPlatSuperVip.text = FTableMgr.Instance.GetPopMsgStr(700474);
                }
                else
                {
                    if ((platLevel & 1) != 0)  // is vip
                    {
                        labelPkgQQVip.text = FTableMgr.Instance.GetPopMsgStr(269);
                        labelPkgQQSVip.text = FTableMgr.Instance.GetPopMsgStr(268);
                        spBtPlatVip.text = FTableMgr.Instance.GetPopMsgStr(700473);
                        spBtPlatSuperVip.text = FTableMgr.Instance.GetPopMsgStr(700472);
                    }
                    else  // is not vip
                    {
                        labelPkgQQVip.text = FTableMgr.Instance.GetPopMsgStr(268);
                        labelPkgQQSVip.text = FTableMgr.Instance.GetPopMsgStr(268);
                        spBtPlatVip.text = FTableMgr.Instance.GetPopMsgStr(700471);
                        spBtPlatSuperVip.text = FTableMgr.Instance.GetPopMsgStr(700472);
                    }
                }
                break;
            case PlatformType.Weixin:
                break;
            default:
                break;
        }
    }
    
    public void OnBtnClostClicked()
    {
        OnHide();
    }

	protected void OnHide()
	{
		gameObject.SetActive(false);
    }
    
    //qq黄钻
    public void OnBtnPlatVipClicked() 
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatVipClicked");
        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.QQ:
                FGameRoot.Instance.rechargeMgr.HandlePayPlatVip(QQVIPPayType.VIP);
                break;
            case PlatformType.Weixin:
                break;
            default:
                break;
        }
    }
    
    //红钻
    public void OnBtnPlatSuperVipClicked() 
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatSuperVipClicked");
        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.QQ:
                // The bits choose the pay type: with bit 2 set it is CJVIP; with only bit 1 it is
                // VIP_TO_CJVIP; with neither it is CJVIP.
                int platLevel = FGlobalPlayerData.Instance.PlatformLevel;
                if ((platLevel & 2) != 0)  // is super
                {
                    FGameRoot.Instance.rechargeMgr.HandlePayPlatVip(QQVIPPayType.CJVIP);
                }
                else if ((platLevel & 1) != 0)  // is vip
                {
                    // to cjvip
                    FGameRoot.Instance.rechargeMgr.HandlePayPlatVip(QQVIPPayType.VIP_TO_CJVIP);
                }
                else
                {
                    FGameRoot.Instance.rechargeMgr.HandlePayPlatVip(QQVIPPayType.CJVIP);
                }


			        break;
            case PlatformType.Weixin:
                break;
            default:
                break;
        }
    }

    //黄钻礼包
    public void OnBtnPlatVipPackagePressed( GameObject go, bool state ) 
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatVipPackagePressed");
        // Shop record 80001 supplies this button's package items.
        ResShopCfg record = FTableMgr.Instance.shopCfg.FindRecord(80001);
        if (null == record || null == go) return;

		// OnShowPackageTip is evaluated before state, so a release rebuilds the tip and then hides
		// it. A press keeps the tip shown unless there were no items.
		if( !OnShowPackageTip( record.astItems, record.iItemCount, QQPackageType.QQPackage_VIP_Open, go.transform.localPosition ) || false == state )
		{
			if( tipPackage )
			{
				tipPackage.gameObject.SetActive( false );
			}
		}
	}
    
    //黄钻新手礼包
    public void OnBtnPlatVipFreshmanPackagePressed( GameObject go, bool state)
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatVipFreshmanPackagePressed");
        // Shop record 80002 supplies this button's package items.
        ResShopCfg record = FTableMgr.Instance.shopCfg.FindRecord(80002);
        if (null == record || null == go) return;

		if( !OnShowPackageTip( record.astItems, record.iItemCount, QQPackageType.QQPackage_VIP_Freshman, go.transform.localPosition ) || false == state )
		{
			if( tipPackage )
			{
				tipPackage.gameObject.SetActive( false );
			}
		}
    }
    
    //红钻礼包
    public void OnBtnPlatSuperVipPackagePressed( GameObject go, bool state) 
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatSuperVipPackagePressed");
        // Shop record 80003 supplies this button's package items.
        ResShopCfg record = FTableMgr.Instance.shopCfg.FindRecord(80003);
        if (null == record || null == go) return;

		if( !OnShowPackageTip( record.astItems, record.iItemCount, QQPackageType.QQPackage_SVIP_Open, go.transform.localPosition ) || false == state )
		{
			if( tipPackage )
			{
				tipPackage.gameObject.SetActive( false );
			}
		}
    }
    
    //红钻新手礼包
    public void OnBtnPlatSuperVipFreshmanPackagePressed(GameObject go, bool state)
    {
        FDebug.Log("[FUIPopPlatformVip]::OnBtnPlatSuperVipFreshmanPackagePressed go = " + go);
        // Shop record 80004 supplies this button's package items.
        ResShopCfg record = FTableMgr.Instance.shopCfg.FindRecord(80004);
        if (null == record || null == go) return;

		if( !OnShowPackageTip( record.astItems, record.iItemCount, QQPackageType.QQPackage_SVIP_Freshman, go.transform.localPosition ) || false == state )
		{
			if( tipPackage )
			{
				tipPackage.gameObject.SetActive( false );
			}
		}
    }


	/// <summary>
	/// Returns false for a null or empty item list so the caller hides the tip. Otherwise it hides
	/// every slot, then fills and activates one slot per item in order, up to the number of slots
	/// built. It returns true even if filling stopped early.
	/// </summary>
	protected bool OnShowPackageTip( ResShopCfgItem[] items, int count, QQPackageType packageType, Vector3 targetPos )
	{
		if( null == items || count <= 0 )
		{
			return false;
		}
		
		FUIButton fSlot = null;
		for( int idx = 0; idx < MAX_PACKAGE_NUM; ++ idx )
		{
			fSlot = listPackageSlots[idx];
			if( null == fSlot )
			{
				continue;
			}
			fSlot.gameObject.SetActive( false );
		}
		
		
		ResShopCfgItem vipInfo = null;
		var resItemInfo = null as ResItemInfo;
		var resItemRevInfo = null as ResItemRevInfo;
		int itemQuality = -1;
		int itemColor = -1;
		
		for( int idx = 0; idx < count; ++idx )
		{
            // Items beyond the built slots are not shown.
            if(listPackageSlots.Count <= idx )
            {
				break;
			}

			fSlot = listPackageSlots[idx];
			if( null == fSlot )
			{
				continue;
			}

			vipInfo = items[idx];
			if( null == vipInfo )
			{
				continue;
			}

			resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord( vipInfo.iResID );
			if( null == resItemInfo )
			{
				// A missing item description stops filling; earlier slots stay shown and later
				// ones stay hidden.
				break;
			}
			
			if( 0 != vipInfo.iRevID )
			{
				resItemRevInfo = FTableMgr.Instance.itemIDRevTable.FindRecord( vipInfo.iRevID );
			}
			
			if( null != resItemRevInfo )
			{
				itemQuality = resItemRevInfo.iQuality;
			}
			
			itemColor = resItemInfo.iColor;
			// A positive quality from the rev record overrides the item table's own color when
			// choosing the background sprite.
			if( 0 < itemQuality )
			{
				itemColor = StorageModule.Instance.GetColorIndexByQuality( itemQuality );
			}
			
			if( fSlot.spIndicatorExBk )
			{
				fSlot.spIndicatorExBk.spriteName = StorageModule.Instance.GetQualityBgImg( itemColor );
				fSlot.spIndicatorExBk.gameObject.SetActive( true );
			}
			
			fSlot.UIIconPath = FTableMgr.BytesToString(ref resItemInfo.szSmallIconPath);
			
			// A quantity appears only for stacks above one, and the number background is hidden
			// otherwise.
			if( vipInfo.iNum > 1 )
			{
				fSlot.UITextFeildEx = vipInfo.iNum.ToString();
				fSlot.SetBkNumShow(true);
			}
			else
			{
				fSlot.UITextFeildEx = string.Empty;
				fSlot.SetBkNumShow(false);
			}
			
			fSlot.gameObject.SetActive(true);
		}
		
		
		if( gdPackage )
		{
			// Runs after the slots are activated or hidden, so the grid lays out only the visible
			// slots.
			gdPackage.Reposition();
		}
		

		if( labelTipPackageType )
		{
			// VIP packages use format 270 and SVIP packages use format 272. For the open packages,
			// the argument is 269 or 268 depending on the matching QQVIPType bit in PlatformLevel;
			// freshman packages always use 271.
			switch( packageType )
			{
			case QQPackageType.QQPackage_VIP_Open:
                    if ((FGlobalPlayerData.Instance.PlatformLevel & (int)QQVIPType.VIP) != 0)
                    {
                        labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(270), FTableMgr.Instance.GetPopMsgStr(269));
                    }
                    else
                    {
                        labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(270), FTableMgr.Instance.GetPopMsgStr(268));
                    }				
				break;
                case QQPackageType.QQPackage_VIP_Freshman:
                    labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(270), FTableMgr.Instance.GetPopMsgStr(271) );				
                    break;
                case QQPackageType.QQPackage_SVIP_Open:
                    if ((FGlobalPlayerData.Instance.PlatformLevel & (int)QQVIPType.CJVIP) != 0)
                    {
                        labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(272), FTableMgr.Instance.GetPopMsgStr(269));
                    }
                    else
                    {
                        labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(272), FTableMgr.Instance.GetPopMsgStr(268));
                    }	
				break;
                case QQPackageType.QQPackage_SVIP_Freshman:
                    labelTipPackageType.text = string.Format(FTableMgr.Instance.GetPopMsgStr(272), FTableMgr.Instance.GetPopMsgStr(271) );
				break;
			default:
				break;
			}
		}
		
		
		if( tipBkWidget && gdPackage )
		{
			Vector3 posLabelTipPkgType = Vector3.zero;
			// Division is done in floating point before the ceiling, so 7 items over 5 per line
			// gives 2.
			int lineCount = Mathf.CeilToInt((float)count/gdPackage.maxPerLine);
			// Sizes come from count, the record's item count, not the number of slots actually
			// filled. Example: cellWidth 80, cellHeight 90, maxPerLine 5, count 7 gives lineCount
			// 2, width 430, height 90*3+70 = 340.
			if( lineCount > 1)
			{
				tipBkWidget.width = Mathf.CeilToInt(gdPackage.cellWidth*gdPackage.maxPerLine) + 30;
				tipBkWidget.height = Mathf.CeilToInt(gdPackage.cellHeight*(lineCount + 1) + 70);
				posLabelTipPkgType = new Vector3(15.0f, 52.0f, 0.0f);
			}
			else
			{
				// Single line example: count 3 gives width 270 and height 160. The label sits at x
				// = -40 unless the line is exactly full.
				tipBkWidget.width = Mathf.CeilToInt(gdPackage.cellWidth*count) + 30;
				tipBkWidget.height = Mathf.CeilToInt(gdPackage.cellHeight + 70);
				if( count == gdPackage.maxPerLine )
				{
					posLabelTipPkgType = new Vector3( 15.0f, 52.0f, 0.0f );
				}
				else
				{
					posLabelTipPkgType = new Vector3(-40.0f, 52.0f, 0.0f );
				}
			}
			
			if( labelTipPackageType )
			{
				labelTipPackageType.transform.localPosition = posLabelTipPkgType;
			}
		}
		
		
		if( tipPackage )
		{
			// Places the tip 20 left and 100 above the pressed button's local position.
			tipPackage.transform.localPosition = targetPos + new Vector3( -20.0f, 100.0f, 0.0f );
			tipPackage.gameObject.SetActive( true );
		}
		
		return true;
	}

    private void OnQQVIP_GC_ToggleClick(GameObject btn)
    {
        // A true result from Toggle shows the VIP title and content; a false result shows the game
        // center pair. Each branch hides the other pair.
        if (title_qqtoggle.Toggle())
        {
            title_qqgc.SetActive(false);
            content_qqgc.SetActive(false);
            title_qqvip.SetActive(true);
            content_qqvip.SetActive(true);
        }
        else
        {
            title_qqvip.SetActive(false);
            content_qqvip.SetActive(false);
            title_qqgc.SetActive(true);
            content_qqgc.SetActive(true);
        }
    }

    public bool OnFireEvent(UInt32 key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FUNC_gamecenter_action:
                // Refreshes only while the panel is already open; the event never opens it. True
                // is returned for every key.
                if ( gameObject.activeSelf )
                {
                    ShowPlatVipDlg();
                }
                break;
        }

        return true;
    }
    #endregion // Logical

}
