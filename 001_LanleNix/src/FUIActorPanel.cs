/*
 * Drives the equipment and storage panel for the character in view, which is either the main role
 * or a lansquenet picked by FUIActorUtil's NowShowGid. Show and UpdateInfo refresh the child info
 * widgets. UpdatePanelInfo then picks the main-role or lansquenet button set, and
 * RefreshShowLockInfo sets the lock, unlock and sell buttons from the lansquenet's isLocked flag.
 * Dispatcher events reach OnFireEvent and trigger the same refreshes while the panel is active.
 * Lock and unlock clicks go to FBusinessMgr, and lock clicks are held off for one second after
 * each request.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 创建 19 09 2014
/// 功能：佣兵武器装备面板  后面改名，储藏面板
/// 属性下挂件： 详细战力 相关 基本信息相关
/// </summary>
public class FUIActorPanel : MonoBehaviour, IEventListener
{
    public FUIActorDeailCard deailinfo;        //详细战力相关
    public FUIActorInfo actorinfo;             // 基本信息相关
    public FUIActorEquipInfo Equipinfo;        //装备相关

    public FUIActorRefine ActorRefine;         //精炼面板
    public FUIActorSellFrame sellFrame;        //佣兵装备售卖面板
    [SerializeField]
    public FUIEquipmentUpgrade equipmentUpgradePanel;      //主角装备  强化 精炼 升星 进阶面板


    public GameObject MsgBoxlansquenetpro;     //佣兵提升面板
    public GameObject SellBtn;                 //售卖按钮
    public GameObject BaseInfoToggle;
    public GameObject PropertyToggle;
    public UITexture Actortex;

    /// <summary>
    /// 主角的按钮list
    /// </summary>
    public GameObject PlayerBtnlist;
    /// <summary>
    /// 佣兵按钮List
    /// </summary>
    public GameObject Lansquenetbtnlist;

    /// <summary>
    /// 主角规则按钮
    /// </summary>
    public GameObject btnMainRule;
    /// <summary>
    /// 佣兵规则按钮
    /// </summary>
    public GameObject btnLansRule;

    public GameObject btnLocked;
    public GameObject btnUnLocked;
    public GameObject sellGrayBtn;

    /// <summary>
    /// True while a lock request's one-second cooldown runs. LockBtnCD clears it, and so does every
    /// RefreshShowLockInfo.
    /// </summary>
    private bool isLockCD;
    void Awake()
    {
        // Registers with the HUD and the dispatcher before deactivating, so events still arrive
        // while hidden but OnFireEvent ignores them. The base info widget starts visible and the
        // detail widget starts hidden.
        FFrontEndHUD.Instance.actorPanel = this;
        AttachEvent();
        UIEventListener.Get(BaseInfoToggle).onClick = OnToggleInfo;
        UIEventListener.Get(PropertyToggle).onClick = OnToggleInfo;
        UIEventListener.Get(btnMainRule).onClick = OnRuleClick;
        UIEventListener.Get(btnLansRule).onClick = OnRuleClick;
        gameObject.SetActive(false);
        actorinfo.gameObject.SetActive(true);
        deailinfo.gameObject.SetActive(false);
    }

    void Start()
    {
        UpdateInfo();
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void ReturnBtnClick()
    {
        // Tells the tutorial system about the close before leaving the front-end state.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.RequestHandExitTutorialPhase, TutorialClick.BUTTON_CLOSE_ACTORPAGE);
        FFEStateManager.Instance.ExitState();
    }

    /// <summary>
    /// 显示佣兵装备界面
    /// </summary>
    public void Show()
    {
        // Clears FUIActorUtil's eat list and closes leftover pop-ups before refreshing, so a
        // reopened panel starts from a clean slate.
        FUIActorUtil.Instance.ClearEatList();
        gameObject.SetActive(true);
        HideAllPopPanel();
        UpdateInfo();
        // The top-left bar gets the return handler and a title message that differs for the main
        // role and for a lansquenet.
        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
        {
            if (FFrontEndHUD.Instance.leftTopPanel!=null)
            {
                FFrontEndHUD.Instance.leftTopPanel.SetData(ReturnBtnClick, FTableMgr.Instance.GetPopMsgStr(395));
            }
        }
        else
        {
            if (FFrontEndHUD.Instance.leftTopPanel != null)
            {
                FFrontEndHUD.Instance.leftTopPanel.SetData(ReturnBtnClick, FTableMgr.Instance.GetPopMsgStr(396));
            }
            
        }
        // Only lansquenets use the 2D portrait; for the main role UpdatePanelInfo shows a 3D model
        // instead.
        if (FUIActorUtil.Instance.IsMainRole())
        {  
            Actortex.gameObject.SetActive(false);
        }
        else
        {
            FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
            FUICommon.SetMainRoleIcon(data.resId, Actortex);
            Actortex.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// 当前显示界面关闭的时候，隐藏显示的模型
    /// </summary>
    void OnDisable()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._uiShowCharacterCtrl != null){
            FFrontEndHUD.Instance._uiShowCharacterCtrl.HideCharacter();
        }
           
    } 


    void OnDestroy()
    {
        // The HUD reference is cleared only if the HUD still exists, so a HUD destroyed first is
        // not touched.
        DetachEvent();
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.actorPanel = null;
        }
    }


    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Inactive panels ignore every event, and the method returns false for every key it
        // handles.
        if (!gameObject.activeSelf)
            return false;

        // Opening the panel with no current lansquenet data leaves the state instead of showing
        // empty widgets.
        if (key == FEventDefine.ShowActorPanel && FUIActorUtil.Instance.GetNowLansquenetData()==null)
        {
            ReturnBtnClick();
        }

        if (key == FEventDefine.UpdateActorInfo)
        {
            UpdateInfo();
        }

        if (key == FEventDefine.ActorPanelRefresh && actorinfo)
        {
            actorinfo.UpdateInfo();
        }

        // A lock change closes the lock code panel if one is open, then redraws the lock buttons.
        if (key == FEventDefine.UpdateLockInfo)
        {
            if (FFrontEndHUD.Instance != null && 
                FFrontEndHUD.Instance._lockCodePanel != null)
            {
                FFrontEndHUD.Instance._lockCodePanel.Hide();
            }
            RefreshShowLockInfo();
        }

        return false;
    }
         

    public void AttachEvent()
    {
        // UpdateLockInfo is attached with the Now call while the other three keys use Next. All
        // four are detached with the Now call.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ShowActorPanel);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.UpdateActorInfo);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.ActorPanelRefresh);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UpdateLockInfo);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ShowActorPanel);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateActorInfo);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.ActorPanelRefresh);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateLockInfo);
    }

    
    /// <summary>
    /// 隐藏所有弹出面板
    /// </summary>
    public void HideAllPopPanel()
    {
        if (ActorRefine)
        {
            ActorRefine.gameObject.SetActive(false);
        }

        if (sellFrame)
        {
            sellFrame.gameObject.SetActive(false);
        }

        if (MsgBoxlansquenetpro)
        {
            MsgBoxlansquenetpro.SetActive(false);
        }
        
        if (equipmentUpgradePanel)
        {
            equipmentUpgradePanel.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 更新佣兵主要信息
    /// </summary>
    public void UpdateInfo()
    {
        // Stops only when the id matches neither a lansquenet nor a role. The child widgets
        // refresh before UpdatePanelInfo sets the buttons.
        FTempRoleData roleData  =  FRoleManager.Instance.FindSingleRoleData(FUIActorUtil.Instance.NowShowGid);
        if (FUIActorUtil.Instance.GetNowLansquenetData() == null && roleData == null)
        {
            return;
        }

        if (actorinfo)
        {
            actorinfo.UpdateInfo();
        }

        if (deailinfo)
        {
            deailinfo.UpdateInfo();
        }

        if (Equipinfo)
        {
            Equipinfo.UpdateInfo();
        }

        // 如果装备强化升阶界面不为空
        if (equipmentUpgradePanel)
        {
            equipmentUpgradePanel.UpdateInfo();
        }

        UpdatePanelInfo();
    }

        
    /// <summary>
    /// 当前面板按钮状态（主角还是佣兵）
    /// </summary>
    public void UpdatePanelInfo()
    {
        //如果ID对应的是佣兵
        if (!FUIActorUtil.Instance.IsMainRole())  
        {
            // The sell button shown here can be hidden again by RefreshShowLockInfo a few lines
            // later when the lansquenet is locked.
            SellBtn.SetActive(true);
            PlayerBtnlist.SetActive(false);
            Lansquenetbtnlist.gameObject.SetActive(true);
        }
        //如果ID对应的是主角
        else
        {
            SellBtn.SetActive(false);
            // Only the main role gets the 3D model, built from its main-hand weapon.
            Show3DModel(FUIActorUtil.Instance.NowShowGid);
            PlayerBtnlist.SetActive(true);
            Lansquenetbtnlist.gameObject.SetActive(false);

        }

        RefreshShowLockInfo();
    }


    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// 显示售卖面板
    /// </summary>
    public void ShowSellFrame()
    {
        // 检查售卖系统功能开放
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PropsSell) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            //显示相关提示信息
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400025), 2, 0, 0);
            return;
        }


        // After the access check passes, selling is still refused with a tip when
        // IsNowLansquentInTaken reports true. Otherwise the sell frame refreshes before it becomes
        // visible.
        if (FUIActorUtil.Instance.IsNowLansquentInTaken())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(397), 2, 0, 0);
            return;
        }

        if (sellFrame)
        {
            sellFrame.UpdateInfo();
            sellFrame.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 显示穿戴的装备强化，升阶等等
    /// </summary>
    /// <param name="equipIndex"></param>
    /// <param name="materialSlotIndex"></param>
    public void ShowEquipPopPanel(int equipIndex,int materialSlotIndex = 0)
    {
        // The upgrade panel receives the equipment and material slot before it is activated.
        equipmentUpgradePanel.OnEquipmentWidgetClicked(equipIndex, materialSlotIndex);
        equipmentUpgradePanel.gameObject.SetActive(true);
    }



    /// <summary>
    /// 关闭佣兵提升的弹出对话框面板
    /// </summary>
    public void CloseLansquenetProMsg()
    {
        MsgBoxlansquenetpro.SetActive(false);
    }


    /// <summary>
    /// 切换到佣兵升阶属性界面
    /// </summary>
    public void ClickToLevelUpLansquenent()
    {
        // 检查升阶系统功能开放
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            //显示相关提示信息
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400018), 2, 0, 0);
            return;
        }

        // Switches the front-end state rather than opening a pop-up over this panel.
        FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetLevelUpState));
    }

    /// <summary>
    /// 展示3D模型
    /// </summary>
    /// <param name="roleId"></param>
    private void Show3DModel(int roleId)
    {
        // 显示3D模型
        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
    {
            // Resource and skin ids stay 0 when any lookup fails. The failure is logged and
            // ShowFriendCharacter is still called with those zeros.
            int iResId = 0;
            int iSkinAvatarId = 0;

            PlayListDetail playListDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleId);
            if (playListDetail != null)
            {
                FWeaponProp Weap = StorageModule.Instance.GetWeaponInfo(playListDetail.iMainHandID);
                if (Weap != null)
            {
                    WeaponDetail_TssSdt _WeaponDetail = Weap.weaponDetail;
                    if (_WeaponDetail != null)
                {
                        iResId = _WeaponDetail.iResId;
                        iSkinAvatarId = _WeaponDetail.iSkinAvatarId;
                }
                else
                {
                        FDebug.LogError("WeaponDetail is null.");
                }
            }
        }
        else
        {
                FDebug.LogError("PlayListDetail is null.");
            }

            // 武器显示
            FFrontEndHUD.Instance.uiShowCharacterCtrl.ShowFriendCharacter(0, iResId, iSkinAvatarId, FShowCharacterController.MoveType.Right);
        }
    }


    /// <summary>
    /// 基础属性和详细战力切换按钮响应
    /// </summary>
    /// <param name="object1"></param>
    private void OnToggleInfo(GameObject object1)
    {
        // Both widgets are hidden first, so only the clicked toggle's widget ends up visible; any
        // other sender leaves both hidden.
        deailinfo.gameObject.SetActive(false);
        actorinfo.gameObject.SetActive(false);
        if (object1 == BaseInfoToggle)
        {
            actorinfo.gameObject.SetActive(true);
        }
        else if (object1 == PropertyToggle)
        {
            deailinfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 规则按钮响应
    /// </summary>
    /// <param name="object1"></param>
    private void OnRuleClick(GameObject object1)
    {
        // Each rule button opens the rule panel with its own type, and only when the HUD and its
        // rule panel exist.
        if (object1 == btnMainRule)
        {
            if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
            {
                FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.MAIN_ROLE);
            }
        }
        else if(object1 == btnLansRule)
        {
            if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
            {
                FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.LANS);
            }
        }
    }

    // 主角的形象更换，处理成 状态切换，创建 18/10/2016
    protected void OnMainRoleChangeAvatar()
    {
        FDebug.Log("[FUIActorPanel]::OnMainRoleChangeAvatar");
        if (null == FFrontEndHUD.Instance)
        {
            return;
        }

        // The select pane is set to avatar selection before ReplaceState switches to
        // FFEStorageSelectState.
        FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(StorageSelectMode.Avatar_Select, 0, SelectMode.SelectModeMajor);
        FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
    }

    /// <summary>
    /// 更新锁信息
    /// </summary>
    private void RefreshShowLockInfo()
    {
        // All three buttons are reset to hidden first. The main role, a storage-lock system whose
        // state is not FSAS_NONE, or missing data all end with none of them shown.
        isLockCD = false;
        if (btnLocked)
        {
            btnLocked.SetActive(false);
        }

        if (btnUnLocked)
        {
            btnUnLocked.SetActive(false);
        }

        if (sellGrayBtn)
        {
            sellGrayBtn.SetActive(false);
        }

        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
            return;

        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_Storage_Lock) !=
           FSysAccessController.AccessState.FSAS_NONE) 
        {
            return;
        }


        FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
        if (data == null)
        {
            return;
        }

        // An isLocked of 0 shows the lock button and the real sell button. Any other value shows
        // the unlock button and swaps the sell button for the gray one, whose click only shows a
        // tip.
        if (data.isLocked == 0)
        {
            if (btnLocked)
            {
                btnLocked.SetActive(true);
            }

            if (SellBtn)
            {
                SellBtn.SetActive(true);
            }
        }
        else
        {
            if (btnUnLocked)
            {
                btnUnLocked.SetActive(true);
            }

            if (SellBtn)
            {
                SellBtn.SetActive(false);
            }

            if (sellGrayBtn)
            {
                sellGrayBtn.SetActive(true);
            }
        }
    }

    public void OnLockClicked()
    {
        if (isLockCD)
        {
            return;
        }
        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
            return;

        FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
        if (data == null)
        {
            return;
        }

        if (data.isLocked == 0)
        {
            // After the lock request is sent, clicks are ignored for one second. Invoke finds
            // LockBtnCD by its name string, so renaming that method stops the reset.
            FBusinessMgr.Instance.HandleLockActor(data.lansquenetGID);
            isLockCD = true;
            Invoke("LockBtnCD", 1);
        }
        else
        {
            FDebug.Log("is Already locked !!!!!!!!");
        }
    }

    private void LockBtnCD()
    {
    	isLockCD = false;
    }
    
    public void OnUnLockClicked()
    {
        //主角无法解锁
        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
            return;

        // When a second code exists and has not been entered for unlocking, a locked lansquenet
        // goes through the code panel. Otherwise a confirmation pop-up passes the player's answer
        // to UnlockLansquenet.
        if (FTreasureCodeManager.Instance != null && FTreasureCodeManager.Instance.GetSecCodeState() != SecondCodeState.NULL &&
            !FTreasureCodeManager.Instance.IsHaveInputCodeUnlock())
        {
            FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
            if (data == null)
            {
                return;
            }

            if (data.isLocked == 0)
            {
                return;
            }

            if (FFrontEndHUD.Instance.lockCodePanel != null)
            {
                FFrontEndHUD.Instance.lockCodePanel.ShowUnlock(data.lansquenetGID, UnlockWLCodeType.Lansquenet);
            }
        }
        else
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700094), POPMSG_TYPE.OK_NO, string.Empty, UnlockLansquenet);
        }
    }

    private void UnlockLansquenet(bool isConfirmed) 
    {
        if (isConfirmed)
        {
            // The lock flag is read again when the player answers, and the unlock request is sent
            // with an empty code string.
            FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
            if (data != null)
            {
                if (data.isLocked != 0)
                {
                    FBusinessMgr.Instance.HandleUnLockActor(data.lansquenetGID, string.Empty);
                }
                else
                {
                    FDebug.Log("is Already unLocked !!!!!!!!");
                }
            }
        }  
     }

    public void OnclickSellGrayBtn() {
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700106), 2, 0, 0);
    }
}
