/*
 * Drives a popup that runs one of two operations on a single weapon, learn or decompose, chosen by
 * the WeaponDecomposeType passed to OnShowPopWeaponDecompose. That call caches the weapon detail
 * and mode, fills the weapon card, tips and buttons, and builds the learn-fluid list from the
 * fluid table. In learn mode a gem or gold button may first ask about the shown fluid, then slides
 * the frame left while retItemShow previews results. OnBtnConfirmClicked checks currency and sends
 * the request. The success event slides the frame back and hands weapon, mode, learn type and
 * confirmed fluid to the HUD's second popup before this one hides.
 */
using System.Collections.Generic;
using UnityEngine;
using tdrStruct;
using protocol;

public class UIPopWeaponDecompose : MonoBehaviour, IEventListener
{
	public UIButton btnTypeGEM;
	public UIButton btnTypeGold;

	public UILabel labelWeaponName;
	public UILabel labelWeaponLvl;
	public UITexture txuWeaponIcon;
	public UISprite spQualityColor;
	public UISprite spQualityColorEx;
	public UILabel labelWeaponPower;
	public UISprite[] listCurQuality;
	public UIButton btnDecompose;
	public UISprite spMainFrame;
	public UIPopRetItemShow retItemShow;
	public UIPopRetItemShow rspRetItemShow;

	public Transform weaponDetail;
	public Transform mainFrame;
	public Transform transTipLearn;
	public Transform transTipDecompose;
	public UILabel labelGemLearnValue;

	public UILabel labelDecomposeRetDesc;
	public UILabel labelDecomposeRetNum;
	public UILabel labelDecomposeGold;
	public UITexture txuFrigileIcon;

	public Transform transMainPos;
	public Transform tranPopLearnFluidList;
	public FScrollView popScrollView;
	public WeaponFluidItemRender fluidRender;

	/// <summary>
	/// Horizontal slide endpoints: HToPos moves the frame left when the result preview opens,
	/// HStartPos brings it back after success.
	/// </summary>
	protected Vector3 HStartPos = new Vector3( 0, 0 );
	protected Vector3 HToPos = new Vector3( -178, 0 );
	
	/// <summary>
	/// Vertical endpoints loaded into the frame tween each time the popup opens.
	/// </summary>
	protected Vector3 VStartPos = new Vector3(0, 606);
	protected Vector3 VToPos = new Vector3( 0, -6 );

	protected WeaponDetail_TssSdt targetDetail;
	protected WeaponDecomposeType decomposeType;
	protected LocalRetItems.LearnType weaponLearnType;

	/// <summary>
	/// Lets Awake run its setup once, even though OnShowPopWeaponDecompose also calls it directly.
	/// </summary>
	protected bool bAwaked = false;
	/// <summary>
	/// Set when a success event arrives and cleared once the return slide has finished.
	/// </summary>
	protected bool bFinished = false;

	protected TweenPosition mainFrameTweenPos;

	protected UITweener[] tweenList;

	private FFrontEndHUD mHud;
	/// <summary>
	/// Kept as one instance so the same delegate can be added to onFinished and later removed.
	/// </summary>
	private EventDelegate tweenEnd;

	/// <summary>
	/// Item res id shown in fluidRender; 0 means no fluid is shown.
	/// </summary>
	protected int showLearnFluidResID = 0;
	protected List<int> popLearnFluidList = new List<int>();
	/// <summary>
	/// Once true, the gem and gold buttons stop asking whether to use the shown fluid; reset on
	/// every open.
	/// </summary>
	protected bool userConfirmUse = false;
	/// <summary>
	/// Cleared when the user agreed to use a fluid they own none of, which picks message 886
	/// instead of 885.
	/// </summary>
	protected bool bStoreHas = true;

	void Awake() 
	{
		// Unity calls Awake on activation and OnShowPopWeaponDecompose calls it by hand before
		// activating, so this guard keeps the HUD link, delegate and tween lookups from being
		// redone.
		if ( bAwaked ) 
		{
			return;
		}

		mHud = FFrontEndHUD.Instance;
		if (mHud)
		{
			mHud.weaponUIPopDecompose = this;
		}

		tweenEnd = new EventDelegate( OnConfireTweenFinished );

		bAwaked = true;

		if ( mainFrame != null )
		{
			// Inactive children are included so tweens under hidden parts are restarted too.
			tweenList = mainFrame.GetComponentsInChildren<UITweener>(true);
			mainFrameTweenPos = mainFrame.GetComponent<TweenPosition>();
		}
	}

	void Start()
	{
		AttachEvent();
	}

	/// <summary>
	/// Entry point. A null detail leaves the popup untouched; otherwise per-open state is reset,
	/// the object activated and all displays rebuilt for the given mode, which defaults to learn.
	/// </summary>
	public void OnShowPopWeaponDecompose(WeaponDetail_TssSdt detail, WeaponDecomposeType type = WeaponDecomposeType.DecomposeTypeLearn) 
	{
		if ( detail == null ) 
		{
			return;
		}

		userConfirmUse = false;
		// Called before SetActive so tweenList and mainFrameTweenPos exist even if the object has
		// never been active.
		Awake();
		bFinished = false;
		decomposeType = type;
		gameObject.SetActive( true );
		
		targetDetail = detail;

		UpdateWeaponDecomposeShow();

		// Runs after UpdateWeaponDecomposeShow has restarted the tweens, so the frame tween gets
		// the vertical endpoints in the same call.
		ResetTweenPos();

		InitLearnLiquidPopItems();

		if(FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetActiveState( false );
		}

	}
	
	private void ResetFrameAnimTween() 
	{
		if ( !gameObject.activeSelf ) 
		{
			return;
		}

		UITweener tween;
		for ( int i = 0 ; i < tweenList.Length ; i++ ) 
		{
			tween = tweenList[i];
			// A null entry ends the loop, so tweens after it in the array are left as they are.
			if ( tween == null ) 
			{
				return;
			}

			tween.enabled = false;
			tween.ResetToBeginning();
		}
	}
	
	private void PlayFrameAnimTween() 
	{
		if ( !gameObject.activeSelf ) 
		{
			return;
		}
		
		UITweener tween = null;
		for ( int i = 0 ; i < tweenList.Length ; i++ ) 
		{
			tween = tweenList[i];
			if ( tween == null ) 
			{
				return;
			}

			tween.ResetToBeginning();
			tween.enabled = true;
		}
	}

	/// <summary>
	/// Restarts the frame tweens and refreshes the card, tips and buttons; buttons are shown for
	/// the current mode.
	/// </summary>
	protected void UpdateWeaponDecomposeShow() 
	{
		if ( targetDetail == null ) 
		{
			return;
		}

		PlayFrameAnimTween();

		UpdateWeaponDetailShow();

		OnSetMainShowType();

		OnSetLabelTip( decomposeType );

		OnSetBtnShowType( true, decomposeType );

	}

	protected void UpdateWeaponDetailShow() 
	{
		if ( targetDetail == null ) 
		{
			return;
		}

		// Without a weapon type record the card is left as it was.
		ResWeaponType detailTable = FTableMgr.Instance.weaponTypeTable.FindRecord( targetDetail.iResId );
		if ( detailTable == null ) 
		{
			return;
		}

		int showQuality = FWeaponUtil.Instance.GetGetWeaponQualityParent( targetDetail.bQuality );

		if ( labelWeaponLvl ) 
		{
			labelWeaponLvl.text = "LV" + targetDetail.nLevel.ToString();
			labelWeaponLvl.color = StorageModule.Instance.GetColorVaule( showQuality );
		}

		string weaponName = string.Empty;
		// The skin avatar name, when a record exists, takes precedence over the base weapon name.
		ResWeaponAvatarInfo avatarTable = FTableMgr.Instance.weaponAvatarCfg.FindRecord( targetDetail.iSkinAvatarId );
		if ( avatarTable != null ) 
		{
			weaponName = FTableMgr.BytesToString( ref avatarTable.szAvatarName );
		}
		else 
		{
			weaponName = FTableMgr.BytesToString( ref detailTable.szWeaponName );
		}
		if ( labelWeaponName ) 
		{
			labelWeaponName.text = FWeaponUtil.Instance.GetWeaponQualityDesc( weaponName, targetDetail.bQuality );
			labelWeaponName.color = StorageModule.Instance.GetColorVaule( showQuality );
		}

		if ( txuWeaponIcon ) 
		{
			string weaponIconPath = FWeaponUtil.Instance.GetWeapon2DIconPath2( targetDetail.iResId, targetDetail.iSkinAvatarId );
			FLoadReq loadReq = FResourceMgr.CreateLoadReq( weaponIconPath );
			FResourceMgr.Instance.Load( loadReq, false );
			// The texture is swapped only if an asset is present once Load returns; otherwise the
			// previous icon stays.
			if ( loadReq != null && loadReq.asset != null ) 
			{
				txuWeaponIcon.mainTexture = loadReq.asset as Texture;
			}
		}

		if ( labelWeaponPower ) 
		{
			labelWeaponPower.text = FWeaponUtil.Instance.GetWeaponBattlePower( targetDetail, true ).ToString();
		}

		string showQualityName = string.Empty;
		string showQualityPPName = string.Empty;

		string addDesc = string.Empty;
		int qualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc( targetDetail.bQuality, out addDesc );
		// Sprite names are built from the quality level, e.g. level 3 gives T_Icon_pvppinzhi_03
		// and T_Icon_pvppinzhi_03_1.
		showQualityName = "T_Icon_pvppinzhi_0" + qualityLevel.ToString();
		showQualityPPName = "T_Icon_pvppinzhi_0" + qualityLevel.ToString() + "_1";
		if ( spQualityColor ) 
		{
			spQualityColor.spriteName = showQualityName;
		}

		if ( spQualityColorEx ) 
		{
			spQualityColorEx.spriteName = showQualityPPName;
		}

		int flagNormalIcon = 0;
		int flagQualityIcon = 0;
		string normalIconName = string.Empty;
		string qualityIconName = string.Empty;

		int showQualtyIconCount = 0;
		int limitShowQualtyIconCount = 0;

		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo( targetDetail.bQuality, out flagNormalIcon, out flagQualityIcon );
		// The same helper is read for the quality limit; its second output becomes the upper bound
		// of marker slots shown.
		FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo( targetDetail.bQualityLimit, out limitShowQualtyIconCount, out showQualtyIconCount );
		// Any flag other than 0 or 1 leaves both icon names empty.
		if ( flagNormalIcon == 0 ) 
		{
			normalIconName = "T_Icon_Label_04";
			qualityIconName = "T_Icon_Label_05";
		}
		else if ( flagNormalIcon == 1 ) 
		{
			normalIconName = "T_Icon_Label_06";
			qualityIconName = "T_Icon_Label_07";
		}

		// When the current quality and the limit fall into different flag groups, all five slots
		// are used.
		if ( flagNormalIcon != limitShowQualtyIconCount ) 
		{
			showQualtyIconCount = 5;
		}

		UISprite sprite = null;
		// Fills five marker slots: e.g. flagQualityIcon 2 and showQualtyIconCount 4 give slots 0
		// and 1 the normal icon, 2 and 3 the quality icon, and hide slot 4. Null sprites are
		// skipped and a shorter array stops early.
		for ( int i = 0 ; i < 5 ; i++ ) 
		{
			if ( listCurQuality == null ) 
			{
				break;
			}

			if ( i >= listCurQuality.Length ) 
			{
				break;
			}

			sprite = listCurQuality[i];
			if ( sprite == null ) 
			{
				continue;
			}

			if ( i < flagQualityIcon ) 
			{
				sprite.spriteName = normalIconName;
				sprite.gameObject.SetActive( true );
			}
			else if ( i < showQualtyIconCount ) 
			{
				sprite.spriteName = qualityIconName;
				sprite.gameObject.SetActive( true );
			}
			else 
			{
				sprite.gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Builds item name plus X plus count, e.g. three of an item become NameX3; empty when the item
	/// or its description record is missing.
	/// </summary>
	protected string GetRetItemDesc( LocalRetItemInfo retItem ) 
	{
		if ( retItem == null ) 
		{
			return string.Empty;
		}

		string retName = string.Empty;
		ResItemInfo itemTable = FTableMgr.Instance.itemDescTable.FindRecord( retItem.iResID );
		if ( itemTable == null ) 
		{
			return string.Empty;
		}
		retName = FTableMgr.BytesToString( ref itemTable.szItemName );
		retName = retName + "X" + retItem.iItemCount.ToString();
		return retName;
	}

	/// <summary>
	/// Sets gold as the learn type, then either asks about the shown fluid or goes straight to the
	/// preview; only asks when the user has not confirmed yet, a fluid is shown and it is not
	/// selected.
	/// </summary>
	public void OnBtnTypeGoldClicked() 
	{
		weaponLearnType = LocalRetItems.LearnType.Learn_Type_GOLD;
		if (!userConfirmUse && fluidRender != null)
		{
			if (showLearnFluidResID != 0 && !fluidRender.LearnFluidSelected)
			{
				// A yes or no answer goes to OnUserCheckUseLearnFluid, which ends in
				// OnEnterTypeLearn unless a yes found none owned.
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(884), POPMSG_TYPE.OK_NO, string.Empty, OnUserCheckUseLearnFluid, null, null);
			}
			else
			{
				OnEnterTypeLearn();
			}
		}
		else
		{
			OnEnterTypeLearn();
		}
	}


	/// <summary>
	/// Same flow as the gold button, with gem as the learn type.
	/// </summary>
	public void OnBtnTypeGemClicked() 
	{
		weaponLearnType = LocalRetItems.LearnType.Learn_Type_GEM;
		if (!userConfirmUse && fluidRender != null)
		{
			if(showLearnFluidResID != 0 && !fluidRender.LearnFluidSelected)
			{
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(884), POPMSG_TYPE.OK_NO, string.Empty, OnUserCheckUseLearnFluid, null, null);
			}
			else
			{
				OnEnterTypeLearn();
			}
		}
		else
		{
			OnEnterTypeLearn();
		}
	}

	/// <summary>
	/// Shows the result preview with the confirmed fluid id (0 when none) and slides the frame from
	/// wherever it is to HToPos.
	/// </summary>
	protected void OnEnterTypeLearn()
	{
		if ( retItemShow ) 
		{
			retItemShow.SetFluidData(GetUserConfirmLearnFluid());
			retItemShow.OnShowRetItems( targetDetail, decomposeType, weaponLearnType );
		}
		if ( mainFrameTweenPos ) 
		{
			mainFrameTweenPos.to = HToPos;
			// Starting from the current position avoids a jump if the vertical open tween has not
			// finished.
			mainFrameTweenPos.from = mainFrame.localPosition;
			mainFrameTweenPos.ResetToBeginning();
			mainFrameTweenPos.enabled = true;
		}
	}

	/// <summary>
	/// Sends the request for the current mode; an iId of 0 is treated as no weapon and does
	/// nothing.
	/// </summary>
	public void OnBtnConfirmClicked() 
	{
		if ( targetDetail == null ||  targetDetail.iId == 0 ) 
		{
			return;
		}
		if ( decomposeType == WeaponDecomposeType.DecomposeTypeLearn ) 		 
		{
			if ( weaponLearnType == LocalRetItems.LearnType.Learn_Type_GOLD ) 
			{
				int needGold = 0;
				// The gold check only runs when this returns 0; any other result skips the check
				// and the request is still sent.
				int learnRet = FWeaponUtil.Instance.HandleWeaponDecomposLearn ( targetDetail, weaponLearnType, GetUserConfirmLearnFluid(), out needGold) ;
				if ( learnRet == 0 && !FGlobalPlayerData.Instance.CheckIsGoldEnough( needGold ) ) 
				{
					return;
				}
			}
			else 
			{
				int cost = FWeaponUtil.Instance.GetWeaponLearnGEMCost( targetDetail );
				// For gem learning the diamond check must pass, otherwise nothing is sent.
				if ( !FGlobalPlayerData.Instance.CheckIsDiamondEnough( cost, true,400003 ) ) 
				{
					return;
				}
			}
			// The learn type goes as its int value and the fluid id as returned by
			// GetUserConfirmLearnFluid.
			FWeaponUtil.Instance.HandleReqWeaponOp( MsgID.MsgIDWeaponLearnReq, targetDetail.iId, (int)weaponLearnType, GetUserConfirmLearnFluid());
		}
		else if ( decomposeType == WeaponDecomposeType.DecomposeTypeDecompose ) 
		{
			int needGold = 0;
			int decomposeRet = FWeaponUtil.Instance.HandleWeaponDecompos( targetDetail, out needGold );
			if ( decomposeRet == 0 && !FGlobalPlayerData.Instance.CheckIsGoldEnough( needGold ) ) 
			{
				return;
			}
			FWeaponUtil.Instance.HandleReqWeaponOp( MsgID.MsgIDWeaponDecomposeReq, targetDetail.iId );
		}
	}

	/// <summary>
	/// Success handler reached through OnFireEvent; slides back, then hides all three action
	/// buttons by passing false.
	/// </summary>
	protected void OnWeaponLearnSucess() 
	{
		FDebug.Log("[UIPopWeaponDecompose]::OnWeaponLearnSucess");
		bFinished = true;

		OnSetConfireTween();
		OnSetMainShowType( false );
		OnSetBtnShowType( false );
	}

	protected void OnWeaponDecomposeSucess() 
	{
		FDebug.Log("[UIPopWeaponDecompose]::OnWeaponDecomposeSucess");
		bFinished = true;
		
		OnSetConfireTween();
		OnSetMainShowType( false );
		OnSetBtnShowType( false );
	}

	public void OnBtnGemLearnClicked() 
	{
		if ( targetDetail == null ) 
		{
			return;
		}
		int cost = FWeaponUtil.Instance.GetWeaponLearnGEMCost( targetDetail );
	}

	/// <summary>
	/// Registered in Start and removed in OnDestroy; OnFireEvent handles the learn, decompose and
	/// state-switch events.
	/// </summary>
	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_OnWeaponLearnSuccess );
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_OnWeaponDecomposeSuccess );
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_SwitchStateBegin );
		FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EVENT_ShowMsgBoxBegin );
	}

	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_OnWeaponLearnSuccess );
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_OnWeaponDecomposeSuccess );
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_SwitchStateBegin );
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EVENT_ShowMsgBoxBegin );
	}

	void OnDestroy()
	{
		DetachEvent();
	}

	public int GetListenerPriority( uint eventKey ) 
	{
		return 0;
	}

	/// <summary>
	/// Returns false while inactive so events are ignored; any other key, including the message box
	/// event, returns true with no action.
	/// </summary>
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		if(!gameObject.activeSelf)
			return false;
		
		switch( key )
		{
		case FEventDefine.EVENT_OnWeaponLearnSuccess:
			OnWeaponLearnSucess();
			break;
		case FEventDefine.EVENT_OnWeaponDecomposeSuccess:
			OnWeaponDecomposeSucess();
			break;
		case FEventDefine.EVENT_SwitchStateBegin:
			// On a state switch both the result preview and this popup are hidden, without calling
			// ExitState.
			if(retItemShow != null)
				retItemShow.OnHideRetItemShow();
			gameObject.SetActive(false);
			break;
		default:
			break;
		}
		return true;
	}

	/// <summary>
	/// Close path that also exits the current front-end state and forgets the shown fluid.
	/// </summary>
	public void OnHideDecomposePanel()
	{
		FFEStateManager.Instance.ExitState( null, null );
		showLearnFluidResID = 0;
		if ( retItemShow ) 
		{
			retItemShow.OnHideRetItemShow();
		}
		gameObject.SetActive( false );
	}

	/// <summary>
	/// Close path used after handing off to the second popup; invoked by name, so renaming it
	/// breaks that Invoke.
	/// </summary>
	public void OnHideDecomposePanel2()
	{
		if ( retItemShow ) 
		{
			retItemShow.OnHideRetItemShow();
		}
		gameObject.SetActive( false );
	}

	protected void ResetTweenPos() 
	{
		if ( mainFrameTweenPos) 
		{
			mainFrameTweenPos.from = VStartPos;
			mainFrameTweenPos.to = VToPos;
		}
	}

	/// <summary>
	/// Has an empty body, so its calls change nothing.
	/// </summary>
	protected void OnSetMainShowType( bool bDetail = true ) 
	{
	}
	
	/// <summary>
	/// bRsp false hides all three buttons; otherwise learn mode shows gem and gold and decompose
	/// mode shows only the decompose button. Any other type keeps learn.
	/// </summary>
	protected void OnSetBtnShowType( bool bRsp = true, WeaponDecomposeType type = WeaponDecomposeType.DecomposeTypeLearn ) 
	{
		bool bLearn = true;
		if ( type == WeaponDecomposeType.DecomposeTypeLearn ) 
		{
			bLearn = true;
		}
		else if ( type == WeaponDecomposeType.DecomposeTypeDecompose ) 
		{
			bLearn = false;
		}

		if ( btnDecompose) 
		{
			btnDecompose.gameObject.SetActive( !bLearn && bRsp );
		}

		if ( btnTypeGEM) 
		{
			btnTypeGEM.gameObject.SetActive( bLearn && bRsp );
		}

		if ( btnTypeGold) 
		{
			btnTypeGold.gameObject.SetActive( bLearn && bRsp );
		}
	}

	/// <summary>
	/// After success, learn mode slides the frame back to HStartPos and continues when the tween
	/// ends; decompose mode continues at once.
	/// </summary>
	protected void OnSetConfireTween() 
	{
		if ( retItemShow ) 
		{
			retItemShow.DoTweenPos( false );
		}
		if ( decomposeType == WeaponDecomposeType.DecomposeTypeLearn ) 
		{
			if ( mainFrameTweenPos ) 
			{
				mainFrameTweenPos.to = HStartPos;
				mainFrameTweenPos.from = mainFrame.localPosition;
				mainFrameTweenPos.ResetToBeginning();
				mainFrameTweenPos.enabled = true;
				// The delegate is removed again in OnConfireTweenFinished so it fires once per
				// success.
				mainFrameTweenPos.onFinished.Add( tweenEnd );
			}
		}
		else 
		{
			OnConfireTweenFinished();
		}
	}

	/// <summary>
	/// Ends the success flow: clears bFinished and passes control to the second popup.
	/// </summary>
	protected void OnConfireTweenFinished() 
	{
		mainFrameTweenPos.RemoveOnFinished( tweenEnd );
		bFinished = false;
		ShowPopWeaponDecompose();
	}

	protected void ShowPopWeaponDecompose() 
	{
		if ( mHud && mHud.weaponUIPopDecompose2) 
		{
			mHud.weaponUIPopDecompose2.SetFluidData(GetUserConfirmLearnFluid());
			// The second popup gets the same weapon, mode, learn type and confirmed fluid that
			// this one used.
			mHud.weaponUIPopDecompose2.OnShowPopWeaponDecompose( targetDetail, decomposeType, weaponLearnType );
		}
		// Hides this popup a tenth of a second later rather than at once.
		Invoke( "OnHideDecomposePanel2", 0.1f );

		if(FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.leftTopPanel != null)
		{
			FFrontEndHUD.Instance.leftTopPanel.SetActiveState( false );
		}
	}

	protected void OnSetLabelTip( WeaponDecomposeType type ) 
	{
		if ( type == WeaponDecomposeType.DecomposeTypeLearn ) 
		{
			if (spMainFrame)
			{
				spMainFrame.spriteName = "bt_cailiaotiqu";
			}
			if ( transTipDecompose ) 
			{
				transTipDecompose.gameObject.SetActive( false );
			}
			if ( transTipLearn ) 
			{
				transTipLearn.gameObject.SetActive( true );
			}
			if ( labelGemLearnValue ) 
			{
				float extraLearnAddtion = 0.0f;
				FWeaponUtil.Instance.GetWeaponGemLearn( targetDetail, out extraLearnAddtion );
				// The bonus is floored to a whole percent, e.g. 0.256 gives 25%.
				labelGemLearnValue.text = (Mathf.FloorToInt( extraLearnAddtion * 100 )).ToString() + "%";
			}
		}
		else 
		{
			if (spMainFrame)
			{
				spMainFrame.spriteName = "bt_wuqifenjie";
			}
			if ( transTipDecompose ) 
			{
				transTipDecompose.gameObject.SetActive( true );
			}
			if ( transTipLearn ) 
			{
				transTipLearn.gameObject.SetActive( false );
			}
			int needGold = 0;
			// Only the gold output is used here; the return items are then read through
			// GetLocalRetItemsInfo.
			FWeaponUtil.Instance.HandleWeaponDecompos ( targetDetail, out needGold );

			if ( labelDecomposeGold ) 
			{
				labelDecomposeGold.text = needGold.ToString();
			}
			LocalRetItems retItems = FWeaponUtil.Instance.GetLocalRetItemsInfo();
			// With no return items the count text is cleared and the icon hidden.
			if ( retItems == null || retItems.retItems == null || retItems.retItems.Count <= 0 ) 
			{
				if ( labelDecomposeRetNum ) 
				{
					labelDecomposeRetNum.text = string.Empty;
				}

				if ( txuFrigileIcon ) 
				{
					txuFrigileIcon.gameObject.SetActive( false );
				}
			}
			else 
			{
				// Only the first return item is shown, as its colored name and a count like " X5";
				// a missing item description leaves both labels unchanged.
				LocalRetItemInfo retInfo = retItems.retItems[0];
				string retNumDesc = string.Empty;
				string iconPath = string.Empty;
				if ( retInfo != null ) 
				{
					retNumDesc = " X" + retInfo.iItemCount.ToString();
					ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID( retInfo.iResID );
					if ( itemInfo != null ) 
					{
						iconPath = FTableMgr.BytesToString( ref itemInfo.szSmallIconPath );

						if ( labelDecomposeRetNum ) 
						{
							labelDecomposeRetNum.text = retNumDesc;
						}
						if ( labelDecomposeRetDesc ) 
						{
							labelDecomposeRetDesc.color = StorageModule.Instance.GetColorVaule( itemInfo.iColor );
							labelDecomposeRetDesc.text = FTableMgr.BytesToString( ref itemInfo.szItemName );
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Toggles the fluid choice list open or closed.
	/// </summary>
	public void OnAddLearnFluidBtnClicked()
	{
		if ( tranPopLearnFluidList == null )
		{
			return;
		}
		if ( tranPopLearnFluidList.gameObject.activeSelf )
		{
			SetPopFluidListShow( false );
		}
		else
		{
			SetPopFluidListShow( true );
		}
	}

	private void SetPopFluidListShow( bool bShow )
	{
		if ( tranPopLearnFluidList == null )
		{
			return;
		}
		tranPopLearnFluidList.gameObject.SetActive(bShow);
	}

	/// <summary>
	/// Rebuilds the fluid choices on each open: keeps fluid table rows whose item has a
	/// description, binds them to the scroll view and shows the first one in fluidRender,
	/// unselected.
	/// </summary>
	protected void InitLearnLiquidPopItems()
	{
		if ( popLearnFluidList != null )
		{
			popLearnFluidList.Clear();
		}

		SetPopFluidListShow( false );

		// Reset so a failed earlier attempt does not carry over.
		bStoreHas = true;

		int weaponLearnFluidCount = FTableMgr.Instance.weaponLearnFluidDetail.Count;
		ResWeaponLearnFluidDetail learnFluidDetail;

		ResItemInfo findItemInfo = null;
		for ( int i = 0; i < weaponLearnFluidCount; i ++) 
		{
			learnFluidDetail = FTableMgr.Instance.weaponLearnFluidDetail.GetRecord(i);
			if ( learnFluidDetail == null )
			{
				continue;
			}
			findItemInfo = FTableMgr.Instance.itemDescTable.FindRecord(learnFluidDetail.iItemResID);
			if ( findItemInfo == null )
			{
				continue;
			}
			popLearnFluidList.Add(learnFluidDetail.iItemResID);
		}

		if ( popScrollView )
		{
			popScrollView.BindDataSource(popLearnFluidList.Count, OnAddPopLearnFluidItem );
		}
		if ( popLearnFluidList != null && popLearnFluidList.Count > 0 )
		{
			UpdateAddLearnFluidItem( popLearnFluidList[0] );
		}
		else
		{
			if ( fluidRender )
			{
				// With no usable fluid rows the fluid slot is hidden.
				fluidRender.gameObject.SetActive(false);
			}

		}

    }

	/// <summary>
	/// Scroll view callback that fills one row. The click callback and res id are set before
	/// lookups, so a row still responds even if its records are missing.
	/// </summary>
	protected void OnAddPopLearnFluidItem (Transform item, int index)
	{
        if ( index >= popLearnFluidList.Count)
        {
            return;
        }
        WeaponFluidItemRender render = item.GetComponent<WeaponFluidItemRender>();
        if (render == null)
        {
            return;
        }

        render.rendererCallBack = OnPopLearnFluidItemClicked;

        int resID = popLearnFluidList[index];
        render.targetResID = resID;
        ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord( resID );
        if ( itemInfo == null )
        {
            return;
        }
        ResWeaponLearnFluidDetail learnFluidDetial = FTableMgr.Instance.weaponLearnFluidDetail.FindRecord( resID );
        if ( learnFluidDetial == null )
        {
            return;
        }
        if ( render.labelItemName ) 
        {
            render.labelItemName.text = FTableMgr.BytesToString( ref itemInfo.szItemName );
        }
        if ( render.txuIcon ) 
        {
            string iconPath = FTableMgr.BytesToString( ref itemInfo.szSmallIconPath );
            FUICommon.LoadUITexture( iconPath, render.txuIcon );
        }
        int ownCount = 0;
        FConsumeProp consumeProp =  StorageModule.Instance.GetConsumeInfo( resID );
        if ( consumeProp != null )
        {
            ownCount = consumeProp.count;
        }
        if ( render.labelOwnInfo )
        {
            render.labelOwnInfo.text = ownCount.ToString();
        }
        if ( render.labelItemDesc )
        {
            // The bonus is drawn green through NGUI color tags and formatted as a percent with one
            // decimal.
            render.labelItemDesc.text = FTableMgr.Instance.GetPopMsgStr(880) + "[00FF00]+" + learnFluidDetial.fAddtion.ToString("p1") + "[-]";
        }
        
        // Highlights the row matching the fluid shown in fluidRender.
        if ( showLearnFluidResID == resID )
        {
            render.LearnFluidSelected = true;
        }
        else
        {
            render.LearnFluidSelected = false;
        }

        item.gameObject.SetActive( true );
    }

    /// <summary>
    /// Picking a row shows that fluid, refreshes the rows so the highlight moves, and closes the
    /// list.
    /// </summary>
    protected void OnPopLearnFluidItemClicked( int resid )
    {
        UpdateAddLearnFluidItem(resid);
        if (popScrollView)
        {
            popScrollView.RefreshCurrent(popLearnFluidList.Count);
        }
        SetPopFluidListShow(false);
    }

    /// <summary>
    /// Shows a fluid in the main slot. The id is stored before the lookups, so an id without
    /// records changes showLearnFluidResID but leaves the old display.
    /// </summary>
    protected void UpdateAddLearnFluidItem( int resid )
    {
	    if ( fluidRender == null )
	    {
            return;
	    }
	    showLearnFluidResID = resid;
		if ( resid != 0 )
		{
			ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord( resid );
			if ( itemInfo == null )
			{
				return;
			}
			ResWeaponLearnFluidDetail learnFluidDetial = FTableMgr.Instance.weaponLearnFluidDetail.FindRecord( resid );
			if ( learnFluidDetial == null )
			{
				return;
			}
			if ( fluidRender.txuIcon ) 
			{
				fluidRender.txuIcon.gameObject.SetActive(true);
				string iconPath = FTableMgr.BytesToString( ref itemInfo.szSmallIconPath );
				FUICommon.LoadUITexture( iconPath, fluidRender.txuIcon );
			}
			if ( fluidRender.labelItemName ) 
			{
				fluidRender.labelItemName.text = FTableMgr.BytesToString( ref itemInfo.szItemName );
			}

			if ( fluidRender.labelItemDesc ) 
			{
				fluidRender.labelItemDesc.text = FTableMgr.Instance.GetPopMsgStr(880) + "[00FF00]+" + learnFluidDetial.fAddtion.ToString("p1") + "[-]";
			}
			// Choosing a fluid clears its selection, so the user has to confirm it again; the
			// count reads 0/owned.
			fluidRender.LearnFluidSelected = false;
            fluidRender.targetResID = resid;
			int ownCount = 0;
			FConsumeProp consumeProp = StorageModule.Instance.GetConsumeInfo(resid);
			if (consumeProp != null)
			{
				ownCount = consumeProp.count;
			}
			if ( fluidRender.labelOwnInfo )
			{
				fluidRender.labelOwnInfo.text = "0/" + ownCount.ToString();
			}
            if (retItemShow)
            {
                // The preview is refreshed only if it is already on screen.
                retItemShow.SetFluidData(GetUserConfirmLearnFluid());
                if (retItemShow.isActiveShow)
                {
                    retItemShow.OnShowRetItems(targetDetail, decomposeType, weaponLearnType);
                }
            }
        }
        else
        {
			// A zero id clears the slot and shows message 881.
			if ( fluidRender.labelItemName ) 
			{
				fluidRender.labelItemName.text = string.Empty;
			}

			if ( fluidRender.labelItemDesc ) 
			{
				fluidRender.labelItemDesc.text = FTableMgr.Instance.GetPopMsgStr(881);
			}

			if ( fluidRender.txuIcon ) 
			{
				fluidRender.txuIcon.gameObject.SetActive(false);
			}

            retItemShow.SetFluidData(0);
            if ( retItemShow.isActiveShow )
            {
                retItemShow.OnShowRetItems(targetDetail, decomposeType, weaponLearnType);
            }
        }
    }

    /// <summary>
    /// Toggles use of the shown fluid. With none owned it instead offers the shop when the item is
    /// on a shelf, or shows 886 or 885 depending on bStoreHas, and returns.
    /// </summary>
    public void OnConfirmUseLearnFluidBtnClicked()
    {
        // Set before the ownership check, so the buttons stop asking even when nothing is owned.
        userConfirmUse = true;
	    int ownCount = 0;
	    FConsumeProp resp = StorageModule.Instance.GetConsumeInfo( showLearnFluidResID );
	    if ( resp != null )
	    {
            ownCount = resp.count;
	    }
		if ( ownCount <= 0 )
		{ 
			if ( FBusinessMgr.Instance.CheckIsInShelf( showLearnFluidResID ) ) 
			{
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(883), POPMSG_TYPE.OK_NO, string.Empty, OnUserChoiceProcess,FTableMgr.Instance.GetPopMsgStr(882),FTableMgr.Instance.GetPopMsgStr(101));
			}
			else if (!bStoreHas)
			{
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(886), POPMSG_TYPE.OK, string.Empty, null);
			}
			else
			{
				FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(885), POPMSG_TYPE.OK, string.Empty, null);
			}

			return;
        }
		if (fluidRender)
		{
			// Owned: selection flips, and the count reads 1/owned when selected and 0/owned when
			// not.
			fluidRender.LearnFluidSelected = !fluidRender.LearnFluidSelected;
			if (fluidRender.labelOwnInfo)
			{
				if (fluidRender.LearnFluidSelected)
				{

					fluidRender.labelOwnInfo.text = "1/" + ownCount.ToString();
				}
				else
				{
					fluidRender.labelOwnInfo.text = "0/" + ownCount.ToString();

				}
			}
		}

        retItemShow.SetFluidData(GetUserConfirmLearnFluid());
        if ( retItemShow.isActiveShow )
        {
            retItemShow.OnShowRetItems(targetDetail, decomposeType, weaponLearnType);
        }
    }

    /// <summary>
    /// Closes the fluid list when this object receives an NGUI click.
    /// </summary>
    private void OnClick()
	{
        SetPopFluidListShow(false);
    }

    /// <summary>
    /// Yes switches to the shop state on the consumable tab.
    /// </summary>
    protected void OnUserChoiceProcess( bool isOk )
	{
		if ( isOk ) 
		{
            FFEStateManager.Instance.ReplaceState( typeof( FFEShopState ), EShopTabType.PropConsum );
		}
	}

    /// <summary>
    /// Answer to the gem or gold prompt. Either answer marks the choice as made; yes selects the
    /// fluid through the confirm handler, since the prompt is only shown while unselected.
    /// </summary>
    protected void OnUserCheckUseLearnFluid(bool isOk)
    {
		userConfirmUse = true;
		if (isOk)
        {
			int ownCount = 0;
			FConsumeProp resp = StorageModule.Instance.GetConsumeInfo(showLearnFluidResID);
			if (resp != null)
			{
				ownCount = resp.count;
			}
			// With none owned, bStoreHas is cleared so the confirm handler can pick message 886,
			// and the preview does not open.
			if (ownCount <= 0)
			{
				bStoreHas = false;
				OnConfirmUseLearnFluidBtnClicked();
				return;
			}

			OnConfirmUseLearnFluidBtnClicked();

        }

		// Reached on no, or on yes with stock; opens the preview with whatever
		// GetUserConfirmLearnFluid now returns.
		OnEnterTypeLearn();
    }

	/// <summary>
	/// The fluid id sent and previewed: the shown fluid's id only when the user confirmed and it is
	/// selected, else 0.
	/// </summary>
	protected int GetUserConfirmLearnFluid()
	{
		if ( fluidRender == null )
		{
            return 0;
		}

		if ( userConfirmUse && fluidRender.LearnFluidSelected )
		{
			return fluidRender.targetResID;
		}

		return 0;
	}
}
