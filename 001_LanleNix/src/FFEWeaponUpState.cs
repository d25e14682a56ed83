/*
 * Shows the weapon enhance screen for one weapon with its 3D model, and hides the character 3D
 * camera while open. On exit it saves the weapon GID and the panel's current upgrade stage through
 * the state manager; on re-entry LoadData restores them before the panel is shown. The static
 * resetWeaponUtil tells the panel whether to reset its temporary weapon data and tells OnExit
 * whether to clear the consume list; OnEnter sets it back to true after use.
 */
using System;

/// <summary>
/// 武器强化升星
/// </summary>
public class FFEWeaponUpState : FFEStateBase
{
    public static int targetWeaponGID = 0;
    public static UpgradeStage startType; //传递打开武器升级哪个界面

    private FFrontEndHUD mHud;
    private UIWeaponUpgrade weaponUpPanel;

    public FFEWeaponUpState() { }

    /// <summary>
    /// Setting this false before entry makes ShowWeaponUp keep the temporary data. OnEnter then
    /// restores true, so OnExit skips clearing the consume list only if the flag is set false again
    /// while the state is open.
    /// </summary>
    public static bool resetWeaponUtil = true;  //打开状态时是否初始化武器的工具类临时数据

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

        // Must run before GetWeaponDetail, since a saved FStateData replaces targetWeaponGID and
        // startType.
        LoadData();

        if (mHud && mHud.weaponUIUpgradePanel)
        {
            weaponUpPanel = mHud.weaponUIUpgradePanel;

            WeaponDetail_TssSdt weaponDetail = FWeaponUtil.Instance.GetWeaponDetail(targetWeaponGID);

            weaponUpPanel.ShowWeaponUp(weaponDetail, startType, resetWeaponUtil);

            if (mHud.weapon3DShow)
            {
                bool bSucceedSet3DModel = mHud.weapon3DShow.SetWeapon3DShow(weaponDetail, 0);
                mHud.weapon3DShow.SetWeapon3DVisible(bSucceedSet3DModel);
            }
        }
        resetWeaponUtil = true;

        return true;
    }

    public override void OnExit()
    {
        SaveData();

        if (weaponUpPanel)
        {
            weaponUpPanel.HideWeaponUp();
        }

        if (resetWeaponUtil)
        {
            FWeaponUtil.Instance.ResetItemToBeConsumeList();
        }

        if (mHud.uiShowCharacterCtrl != null)
        {
            mHud.uiShowCharacterCtrl.Show3DCamera();
        }

        if (!FFEStateManager.Instance.GetPrevState().Equals(typeof(FFEWeaponUpPreState)))
        {
            //预览界面带入的是稀有度时进入，才由预览状态关闭详细界面
            //如果是出库界面进入的预览界面的预览状态，再进入升级状态，就会出现退出状态时引擎对象为空的异常
            if (mHud.weapon3DShow)
            {
                mHud.weapon3DShow.SetWeapon3DVisible(false);
            }
        }
    }

    [System.Serializable]
    public class FStateData
    {
        public int targetWeaponGID;         // 当前升级的武器GID        
        public UpgradeStage startType;      // 传递打开武器升级哪个界面        
    }

    private void SaveData()
    {
        //由强化初始界面返回保存当前GID
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.weaponUIUpgradePanel != null)
        {
            FStateData stateData = new FStateData();
            stateData.targetWeaponGID = targetWeaponGID;
            // The stage comes from the panel, not the static, so returning reopens the stage the
            // player had moved to. For example, if the state was entered on one stage and the
            // player switched stages on the panel, the switched stage is saved.
            stateData.startType = FFrontEndHUD.Instance.weaponUIUpgradePanel.upgradeStage;

            FFEStateManager.Instance.SaveCurStateData(stateData);
        }
    }

    private void LoadData()
    {
        System.Object obj = FFEStateManager.Instance.LoadCurStateData();

        if (obj != null && obj is FStateData)
        {
            FStateData stateData = obj as FStateData;
            targetWeaponGID = stateData.targetWeaponGID;
            startType = stateData.startType;
        }
    }
}
