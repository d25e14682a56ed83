/*
 * Shows the pre-fight screen in one of three variants: vehicle, KOF, or standard with tutorial
 * tips. OnEnter works out the variant from the game mode and the current level, then LoadData lets
 * data already saved in FFEStateManager for this state replace those flags and the game mode.
 * SaveData then stores the final flags and game mode back. OnExit hides whichever variant the
 * flags select and, in team PVE mode, stores the carried skill items.
 */
using protocol;
using UnityEngine;

public class FFEFightPrepareState : FFEStateBase
{
    FFrontEndHUD hud = null;
    private bool isVehicleLevel;
	//敢死队不存在关卡说法
	private bool isKOF;

    public FFEFightPrepareState()
    {
    }

    public override bool OnEnter()
    {
        // Vehicle levels are only looked up outside PVP, challenge, team PVE, ChallengeNew and
        // expedition modes. A missing section manager or sub-level is logged and counts as not a
        // vehicle level.
        if (FGlobalMiscData.Instance.IsPVPMode() || FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsTeamPVEMode() ||
            FGlobalMiscData.Instance.IsChallengeNewMode() || FGlobalMiscData.Instance.IsExpeditionMode())
        {
            isVehicleLevel = false;
        }
        else if (FSectionMgr.Instance != null)
        {
            FSubLevel cur_level = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
            if (cur_level != null)
            {
                isVehicleLevel = cur_level.levelType == ELevelType.Vehicle;
            }
            else
            {
                isVehicleLevel = false;
                FFileLogger.LogError("FFEFightPrepareState::OnEnter level is null, sublevelId:" + FGlobalMiscData.ProgressInfo.CurLevelID);
            }
        }
        else
        {
            FFileLogger.LogError("[FFEFightPrepareState]:OnEnter FSectionMgr is null.");
            isVehicleLevel = false;
        }
		
		            
        // Lansquenet PK always uses the KOF variant, which takes priority over the vehicle check.
        if (FPVPManger.Instance.IsLansquenetPK())
		{
			isKOF = true;
			isVehicleLevel = false;
		}

		// LoadData runs after the flags are computed, so saved data, when present, wins over the
		// fresh values and also restores gameMode.
		LoadData();
        hud = FFrontEndHUD.Instance;
        
        if (this.hud == null)
        {
            FDebug.Log("this.hud == null");
            return false;
        }
        hud.leftTopPanel.SetActiveState(true);
        if (this.isVehicleLevel && !isKOF)
        {
            hud.fightPrepareVehicle.Show();
        }
		else if (isKOF)
		{
			hud.fightPrepareKOF.Show();
		}
        else
        {
            hud.fightPrepare.Show();
            // Tutorial tips apply only outside PVP, challenge and ChallengeNew. They are shown
            // when the current level is ShowUITutorialLevelID, hidden on other levels, and
            // destroyed when tips are turned off.
            if (!FGlobalMiscData.Instance.IsPVPMode() && !FChallengeManager.IsChlging && !FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                if (FGlobalMiscData.Instance.IsShowUITutorialTips)
                {
                    if (FGlobalMiscData.ProgressInfo.CurLevelID == FGlobalMiscData.Instance.ShowUITutorialLevelID)
                    {
                        hud.fightPrepare.ShowTutorialTips();
                    }
                    else
                    {
                        hud.fightPrepare.HideTutoiralTips();
                    }
                }
                else
                {
                    hud.fightPrepare.DestroyTutorialTips();
                }
            }
            else
            {
                hud.fightPrepare.HideTutoiralTips();
            }
        }
        SaveData();
        return true;
    }

    public override void OnExit()
    {
        if (this.hud == null)
        {
            FDebug.Log("this.hud == null || this.hud.fightPrepare == null");
            return;
        }
        hud.leftTopPanel.SetActiveState(false);
        if (isVehicleLevel)
        {
            hud.fightPrepareVehicle.Hide();
        }
		else if (isKOF)
		{
			hud.fightPrepareKOF.Hide();
		}
        else
        {
            hud.fightPrepare.Hide();
        }

        //退出出战页面以后 必须把这里暂存的“协助角色道具使用数据” 清空
        //下次再次进入关卡 携带的协助角色道具才会更新为默认的使用材料
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // Team PVE mode stores the carried skill items when leaving this screen.
            StorageModule.Instance.StoreCarriedSkillItem();
        }

    }

    /// <summary>
    /// Saves the flags together with the current game mode so that a later entry of this state can
    /// restore them through LoadData.
    /// </summary>
    private void SaveData()
    {
        FStateData data = new FStateData();
        data.isVehicleLevel = this.isVehicleLevel;
        data.gameMode = FGlobalMiscData.Instance.gameMode;
		data.isKOF = isKOF;

        FFEStateManager.Instance.SaveCurStateData(data);
    }

    private void LoadData()
    {
        var obj = FFEStateManager.Instance.LoadCurStateData();
        // Saved data of any type other than FStateData is ignored, and the computed flags are
        // kept.
        if (obj != null && obj is FStateData)
        {
            FStateData stateData = obj as FStateData;
            this.isVehicleLevel = stateData.isVehicleLevel;
			this.isKOF = stateData.isKOF;
			FGlobalMiscData.Instance.gameMode = stateData.gameMode;
        }
    }

    
    
    /// <summary>
    /// Holds the values saved for this state through SaveCurStateData and read back by LoadData.
    /// </summary>
    public class FStateData
    {
        public JalvoLiaMode gameMode;
        public bool isVehicleLevel;
		public bool isKOF; //传统敢死队模式，不存在关卡

        public FStateData()
        {

        }
    }
}
