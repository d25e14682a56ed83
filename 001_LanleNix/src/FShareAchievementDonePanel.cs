/*
 * Shows a completed achievement's medal next to the player's currently equipped main and off-hand
 * weapons, and records it when the medal is shared. Awake registers the panel with the front-end
 * HUD and freezes its child tweens. Show stores the achievement config, replays the tweens, fills
 * every widget through SetData and activates the object. Both share callbacks pass a channel
 * number, 0 or 1, to the achievement manager and then fire an achievement-update event. OnDestroy
 * removes the panel from the HUD and drops the weapon textures.
 */
using UnityEngine;
using System;

public class FShareAchievementDonePanel : FSharePanelBase
{
	public UITexture medalTex; // 勋章图标
	public UILabel medalName; // 勋章名称
	public UILabel medalDesc; // 勋章描述
	public UILabel mainWeaponLvLabel; // 主武器等级
	public UILabel mainWeaponNameLabel; // 主武器名字
	public UITexture mainWeaponTex; // 主武器图片
	public UISprite mainWeaponQuaSpr; // 主武器的品质
	
	public UILabel assistWeaponLvLabel; // 副武器等级
	public UILabel assistWeaponNameLabel; // 副武器名字
	public UITexture assistWeaponTex; // 副武器图片
	public UISprite assistWeaponQuaSpr; // 副武器的品质
	
	/// <summary>
	/// Config of the achievement being shown. Show sets it, and SetData and SetMedalShared read it,
	/// so a share only records something after a Show with a non-null config.
	/// </summary>
	private tdrStruct.ResAchieveTaskCfg resAchieveTaskCfg;
	
	UITweener[] twns;
	
	public override void Awake() 
	{
		// The tweens are gathered once here and reused by Show. Rewinding and disabling them stops
		// the intro animation from playing before the panel is shown.
		twns = this.gameObject.GetComponentsInChildren<UITweener>();
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = false;
			}
		}
		base.Awake();
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.shareAchievementPanel = this;
		}
		panelStyle = FShareManager.PanelStyle.MainPage;
		
		// Without a share manager, showTime keeps the value the base class gave it.
		if (FShareManager.Instance != null)
			showTime = FShareManager.Instance.shareAchieveDoneTime;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public void Show(tdrStruct.ResAchieveTaskCfg resAchieveTaskCfg)
	{
		// The tweens restart before the null check. A null config still rewinds and enables them,
		// but the panel stays inactive and currentPanel is not changed.
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
		this.resAchieveTaskCfg = resAchieveTaskCfg;
		if(this.resAchieveTaskCfg == null)
			return;
		SetData();
		FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.ACHIEVEDONE;
		gameObject.SetActive (true);
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		// Clearing the textures drops this panel's references to the loaded weapon images.
		if(mainWeaponTex != null)
			mainWeaponTex.mainTexture = null;
		if(assistWeaponTex != null)
			assistWeaponTex.mainTexture = null;
		if(FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.shareAchievementPanel = null;
		}
	}
	
	private void SetData()
	{
		ResetWaitAction();
		//一级勋章数据
		if(this.resAchieveTaskCfg != null)
		{
			//一级勋章图片
			if(medalTex != null)
				FUICommon.SetItemIconByPath(medalTex, FTableMgr.BytesToString(ref resAchieveTaskCfg.szIcon));
			//一级勋章名称
			if(medalName != null)
				medalName.text = string.Format(FTableMgr.BytesToString(ref resAchieveTaskCfg.szTitle));
			//一级勋章备注
			if(medalDesc != null)
				medalDesc.text = String.Format(FTableMgr.BytesToString(ref resAchieveTaskCfg.szContent),resAchieveTaskCfg.iParam1);
		}	
		// The weapon slots come from the main role's taken-weapon info. Each hand ID is resolved
		// to its property record, and a missing record leaves that side null.
		protocol.PlayListDetail myPlayListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
		WeaponDetail_TssSdt mainWeaponDetail = null;
		WeaponDetail_TssSdt subWeaponDetail = null;
		if (myPlayListDetail != null)
		{
			FWeaponProp myMainWeaponProp = StorageModule.Instance.GetWeaponInfo(myPlayListDetail.iMainHandID);
			FWeaponProp myViceWeaponProp = StorageModule.Instance.GetWeaponInfo(myPlayListDetail.iOffHandID);
			if(myMainWeaponProp != null)
			{
				mainWeaponDetail = myMainWeaponProp.weaponDetail;
			}
			if(myViceWeaponProp != null)
			{
				subWeaponDetail = myViceWeaponProp.weaponDetail;
			}
			// When only the off-hand weapon resolves, it moves into the main slot and the assist
			// side is cleared. For example, main missing and off-hand found means the main widgets
			// show the off-hand weapon.
			if (myMainWeaponProp == null)
			{
				mainWeaponDetail = subWeaponDetail;
				subWeaponDetail = null;
			}
		}	
		if(mainWeaponDetail != null)
		{
			if(mainWeaponQuaSpr != null)
				mainWeaponQuaSpr.gameObject.SetActive(true);
			//主武器等级
			if(mainWeaponLvLabel != null)
				mainWeaponLvLabel.text = "Lv"+mainWeaponDetail.nLevel.ToString();
			//主武器背景
			if(mainWeaponQuaSpr != null)
			{
				string tempPath = string.Empty;
				// Only the returned quality level is used and the out path is ignored. The level
				// is appended to the fixed prefix, so level 3 gives a sprite name ending in "_03".
				int temQuaLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(mainWeaponDetail.bQuality, out tempPath);
				mainWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0"+temQuaLevel;
			}
			//根据枪的类型Id获得启封枪的名字
			tdrStruct.ResWeaponType tempWeaponIdData1 = FTableMgr.Instance.weaponTypeTable.FindRecord(mainWeaponDetail.iResId);
			if(tempWeaponIdData1 != null)
			{
				//主武器类型
				if(mainWeaponNameLabel != null)
				{
					//根据skinId获得皮肤表	
					tdrStruct.ResWeaponAvatarInfo tempResWeaponAvatarInfo1 = FTableMgr.Instance.weaponAvatarCfg.FindRecord(mainWeaponDetail.iSkinAvatarId);	
					// The skin's avatar name is used first. The weapon type's base name is the
					// fallback when the skin id has no avatar record.
					if(tempResWeaponAvatarInfo1 != null)
					{
						mainWeaponNameLabel.text = FTableMgr.BytesToString(ref tempResWeaponAvatarInfo1.szAvatarName);
					}
					else
					{
						mainWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponIdData1.szWeaponName);
					}
				}
				//主武器图片
				string tempString1 = FWeaponUtil.Instance.GetWeapon2DIconPath2(mainWeaponDetail.iResId,mainWeaponDetail.iSkinAvatarId);
				if(mainWeaponTex != null)
					FResourceMgr.Instance.LoadTexture(mainWeaponTex,tempString1);
			}
			
		}else
		{
			// With no main weapon, every main-weapon widget is blanked and the quality frame is
			// hidden, so nothing from an earlier Show is left on screen.
			if(mainWeaponLvLabel != null)
				mainWeaponLvLabel.text = string.Empty;
			if(mainWeaponNameLabel != null)
				mainWeaponNameLabel.text = string.Empty;
			if(mainWeaponTex != null)
				mainWeaponTex.mainTexture = null;
			if(mainWeaponQuaSpr != null)
				mainWeaponQuaSpr.gameObject.SetActive(false);
		}
		
		// The off-hand side mirrors the main side. subWeaponDetail is null here whenever the main
		// hand was unresolved, because of the swap above.
		if(subWeaponDetail != null)
		{
			if(assistWeaponQuaSpr != null)
				assistWeaponQuaSpr.gameObject.SetActive(true);
			//副武器等级
			if(assistWeaponLvLabel != null)
				assistWeaponLvLabel.text = "Lv"+subWeaponDetail.nLevel.ToString();
			//副武器背景
			if(assistWeaponQuaSpr != null)
			{
				string tempPath = string.Empty;
				int temQuaLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(subWeaponDetail.bQuality, out tempPath);
				assistWeaponQuaSpr.spriteName = "T_Icon_xuanyaopinzhi_0"+temQuaLevel;
			}
			//根据枪的类型Id获得启封枪的名字
			tdrStruct.ResWeaponType tempWeaponIdData2 = FTableMgr.Instance.weaponTypeTable.FindRecord(subWeaponDetail.iResId);
			if(tempWeaponIdData2 != null)
			{
				//副武器类型
				if(assistWeaponNameLabel != null)
				{
					//根据skinId获得皮肤表	
					tdrStruct.ResWeaponAvatarInfo tempResWeaponAvatarInfo2 = FTableMgr.Instance.weaponAvatarCfg.FindRecord(subWeaponDetail.iSkinAvatarId);	
					if(tempResWeaponAvatarInfo2 != null)
					{
						assistWeaponNameLabel.text = FTableMgr.BytesToString(ref tempResWeaponAvatarInfo2.szAvatarName);
					}
					else
					{
						assistWeaponNameLabel.text = FTableMgr.BytesToString(ref tempWeaponIdData2.szWeaponName);
					}
				}
				//副武器图片
				string tempString2 = FWeaponUtil.Instance.GetWeapon2DIconPath2(subWeaponDetail.iResId,subWeaponDetail.iSkinAvatarId);
				if(assistWeaponTex != null)
					FResourceMgr.Instance.LoadTexture(assistWeaponTex,tempString2);
			}
		}else
		{
			if(assistWeaponLvLabel != null)
				assistWeaponLvLabel.text = string.Empty;
			if(assistWeaponNameLabel != null)
				assistWeaponNameLabel.text = string.Empty;
			if(assistWeaponTex != null)
				assistWeaponTex.mainTexture = null;
			if(assistWeaponQuaSpr != null)
				assistWeaponQuaSpr.gameObject.SetActive(false);
		}
	}
	
	public override void Hide()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Friend sharing passes channel 0 and space sharing passes channel 1 to SetMedalShared.
	/// </summary>
	public override void ShareFriendDone()
	{
		SetMedalShared(0);
	}
	
	public override void ShareSpaceDone()
	{
		SetMedalShared(1);
	}
	
	public void SetMedalShared(int num = 0)
	{
		// Nothing happens when no achievement was shown or there is no achievement manager.
		// Otherwise the medal is marked with the given channel, and UpdateAchievement is fired
		// synchronously so listeners refresh.
		if(this.resAchieveTaskCfg != null && FAchievementMgr.Instance)
		{
			FAchievementMgr.Instance.SetSharedXunZhangByID(this.resAchieveTaskCfg.iAchievementID,num);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.UpdateAchievement, null, null);
		}
	}
}
