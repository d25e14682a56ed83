/*
 * Shows the weapon upgrade preview for one weapon and remembers, across visits, the weapon, the
 * upgrade stage and whether the widget popup was open. OnEnter first restores FStateData saved by
 * the state manager into the statics and widget fields, then shows the preview panel, the 3D model
 * and, if it was open, the widget popup. OnExit saves that data before hiding everything, restores
 * the character 3D camera and clears the to-be-consumed item list. A dismantle result shows a tip
 * and closes or refreshes the storage, compare and cabinet views.
 */
using System;

/// <summary>
/// 可升级武器展示
/// </summary>
public class FFEWeaponUpPreState : FFEStateBase
{
    /// <summary>
    /// Set by whoever opens the state. If FStateData was saved on an earlier exit, LoadData
    /// overwrites both statics, so restored values win over freshly set ones.
    /// </summary>
    public static int targetWeaponGID = 0;
    public static UpgradeStage startType; //传递打开武器升级哪个界面

    private FFrontEndHUD mHud;
    private UIWeaponUpgradePre weaponUpPrePanel;

    /// <summary>
    /// Restored by LoadData. Without saved data, these fields keep the values from this instance's
    /// previous entry, or false and 0 at first.
    /// </summary>
    private bool weaponWidgetActive;
    private int weaponWidgetID;
    private int materialSlotIndex;


    public FFEWeaponUpPreState() { }
    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud == null)
        {
            return false;
        }

        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(true);
        }
        if (mHud.leftBottomPanel != null)
        {
            mHud.leftBottomPanel.SetActiveState(false);
        }
        if (mHud.uiShowCharacterCtrl != null)
        {
            mHud.uiShowCharacterCtrl.Hide3DCamera();
        }

        // Must run before the weapon detail lookup below, since it may replace targetWeaponGID and
        // startType.
        LoadData();

        if (mHud && mHud.weaponUIUpgradePre)
        {
            weaponUpPrePanel = mHud.weaponUIUpgradePre;

            WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(targetWeaponGID);
            weaponUpPrePanel.ShowWeaponUpPre(weaponDetail, startType, false);

            if (mHud.weapon3DShow)
            {
                // The model is made visible only if SetWeapon3DShow reports success, so a failed
                // load leaves the 3D view hidden.
                bool bSucceedSet3DModel = mHud.weapon3DShow.SetWeapon3DShow(weaponDetail, 0);
                mHud.weapon3DShow.SetWeapon3DVisible(bSucceedSet3DModel);
            }

            // The widget popup reopens only if it was active on the last exit and had a positive
            // widget ID. For example, saved active with ID 12 and slot 2 calls
            // ShowWeaponWidgetUp(detail, 12, 2), while ID 0 shows nothing.
            if (weaponWidgetActive && weaponWidgetID > 0)
            {
                if (mHud.weaponPopWidgetUp)
                {
                    mHud.weaponPopWidgetUp.ShowWeaponWidgetUp(weaponDetail, weaponWidgetID, materialSlotIndex);
                }
            }
            
        }
        return true;
    }

    public override void OnExit()
    {
        // Saving runs first, before anything in this method hides a panel, so activeSelf records
        // whether the player left the widget popup open.
        SaveData();

        if (weaponUpPrePanel)
        {
            weaponUpPrePanel.HideWeaponUpPre();
        }
        // Undoes the Hide3DCamera call made in OnEnter.
        if (mHud.uiShowCharacterCtrl != null)
        {
            mHud.uiShowCharacterCtrl.Show3DCamera();
        }

        if (mHud.weapon3DShow)
        {
            mHud.weapon3DShow.SetWeapon3DVisible(false);
        }

        // The consume list is cleared on every exit. FFEWeaponUpState, by contrast, clears it only
        // while its resetWeaponUtil flag is true.
        FWeaponUtil.Instance.ResetItemToBeConsumeList();

        if (FFrontEndHUD.Instance.weaponCompare != null)
        {
            FFrontEndHUD.Instance.weaponCompare.HideWeaponCompare();
        }
    }

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.EMCD_DISMANTLE_RETURN);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EMCD_DISMANTLE_RETURN);
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        // This key is handled whichever state is current. After tip 206, the storage dialog
        // closes, the compare panel hides and the preview panel reloads its cabinet config info.
        if (key == FEventDefine.EMCD_DISMANTLE_RETURN)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(206), 2.0f);

            // 关闭收纳箱界面
            if (FFrontEndHUD.Instance.uiStorageDialog != null)
            {
                FFrontEndHUD.Instance.uiStorageDialog.CloseDialog();
            }

            if (FFrontEndHUD.Instance.weaponCompare != null)
            {
                FFrontEndHUD.Instance.weaponCompare.HideWeaponCompare();
            }

            if (FFrontEndHUD.Instance.weaponUIUpgradePre != null)
            {
                FFrontEndHUD.Instance.weaponUIUpgradePre.SetWeaponCabCfgInfo();
            }
        }

        return false;
    }

    /// <summary>
    /// A snapshot handed to FFEStateManager on exit and read back on the next entry. LoadData
    /// accepts the stored object only if it is this nested type, so FFEWeaponUpState's FStateData
    /// is ignored here.
    /// </summary>
    [System.Serializable]
    public class FStateData
    {
        public int targetWeaponGID;         // 当前升级的武器GID        
        public UpgradeStage startType;      // 传递打开武器升级哪个界面  

        public bool widgetActive;
        public int targetWidgetID;
        public int materialSoltIndex;        
    }

    private void SaveData()
    {
        FStateData stateData = new FStateData();
        stateData.targetWeaponGID = targetWeaponGID;
        stateData.startType = startType;

        // Widget visibility, ID and slot are read from the popup itself, so its selection at exit
        // time is what gets restored.
        stateData.widgetActive = mHud.weaponPopWidgetUp.gameObject.activeSelf;
        stateData.targetWidgetID = mHud.weaponPopWidgetUp.TargetWidgetID;
        stateData.materialSoltIndex = mHud.weaponPopWidgetUp.MaterialSlotIndex;

        FFEStateManager.Instance.SaveCurStateData(stateData);
    }

    private void LoadData()
    {
        System.Object obj = FFEStateManager.Instance.LoadCurStateData();

        if (obj != null && obj is FStateData)
        {
            FStateData stateData = obj as FStateData;
            targetWeaponGID = stateData.targetWeaponGID;
            startType = stateData.startType;

            weaponWidgetActive = stateData.widgetActive;
            weaponWidgetID = stateData.targetWidgetID;
            materialSlotIndex = stateData.materialSoltIndex;
        }        
    }
}
