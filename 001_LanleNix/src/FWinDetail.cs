/*
 * Fills the post-battle victory detail panel with fight time, kill counts, headshots, experience
 * and gold earned, task stars and a damage breakdown per participant. Awake registers the panel
 * with the player's HUD and records the main role's experience, so SetData can show the gain since
 * then. Show runs SetData before activating the panel. SetData picks the vehicle or the normal
 * damage layout from the current sublevel's type. The button handlers hide the panel and then hand
 * control to another HUD screen or exit the game with a chosen exit type.
 */
using protocol;
using System;
using tdrStruct;
using UnityEngine;

public class FWinDetail : MonoBehaviour
{
    public UILabel passTime;

    public UILabel killNum;

    public UILabel highKillNum;

    public UILabel hitHeadLabel;

    public UILabel hitHeadNum;

    public UILabel exp;

    public UILabel gold;

    public GameObject taskGo;

    /// <summary>
    /// Slot i shows task i of the task manager; tasks that are fail conditions leave their slot
    /// untouched.
    /// </summary>
    public Achievement[] achievements;

    public RoleDamage mainRoleDamge;

    /// <summary>
    /// Rows for non-friend mercenaries, filled in list order; the friend gets its own row in
    /// friendDamge.
    /// </summary>
    public RoleDamage[] lansquenetsDamge;

    public RoleDamage friendDamge;

    public UIGrid damageGrid;

    private FHUD hud;

    /// <summary>
    /// Main role experience at Awake; the exp label shows curExp minus this, so it must be captured
    /// before the battle's experience is granted.
    /// </summary>
    private int lastExp;

    private void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            this.hud = FPlayerController.Instance.myHUD;
            // The HUD can only reach this panel if the controller and its HUD exist when Awake
            // runs.
            this.hud.fkWinDetail = this;
        }
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        if (roleData != null)
        {
            this.lastExp = roleData.curExp;
        }
    }

    public void Show()
    {
        this.SetData();
        // Moves the panel to its parent's origin before showing it.
        base.transform.localPosition = Vector3.zero;
        base.gameObject.SetActive(true);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void SetData()
    {
        // Treats GameFightTime as seconds: DateTime ticks are 100 ns, so seconds times 10,000,000
        // gives ticks, and 3725 seconds formats as 01:02:05.
        DateTime fightTime = new DateTime((long)FTaskResult.GameFightTime * 10000000L);
        if (this.passTime != null)
        {
            this.passTime.text = fightTime.ToString("HH:mm:ss");
        }
        else
        {
            FDebug.LogError("passTime is missing");
        }
        if (this.killNum != null)
        {
            this.killNum.text = FTaskManager.Instance.TotalKillCount.ToString();
        }
        else
        {
            FDebug.LogError("killNum is missing");
        }
        if (this.highKillNum != null)
        {
            this.highKillNum.text = FTaskManager.Instance.MaxMultiKill.ToString();
        }
        else
        {
            FDebug.LogError("highKillNum is missing");
        }
        if (this.hitHeadNum != null)
        {
            this.hitHeadNum.text = FTaskManager.Instance.HitHeadNum.ToString();
        }
        else
        {
            FDebug.LogError("hitHeadNum is missing");
        }
        FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(StorageModule.Instance.GetMainRoleGID());
        // Without main role data the method stops here, so exp, gold, tasks, damage rows and the
        // headshot caption stay as they were.
        if (roleData == null)
        {
            FDebug.LogWarning("Main Role Data is null");
            return;
        }
        if (this.exp != null)
        {
            this.exp.text = (roleData.curExp - this.lastExp).ToString();
        }
        else
        {
            FDebug.LogError("exp is missing");
        }
        if (this.gold != null)
        {
            this.gold.text = FTaskResult.TotalMoney.ToString();
        }
        else
        {
            FDebug.LogError("gold is missing");
        }
        // In expedition mode the task block is hidden; otherwise each non-fail task's star and
        // description are written.
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            this.taskGo.SetActive(false);
        }
        else
        {
            FTaskManager taskManager = FTaskManager.Instance;
            if (taskManager == null)
            {
                return;
            }
            for (int i = 0; i < taskManager.tasks.Count; i++)
            {
                if (!taskManager.tasks[i].AsFailCond)
                {
                    // Index i counts every task, fail conditions included, so achievements needs
                    // at least as many slots as there are tasks; a missing slot is logged.
                    if (i < this.achievements.Length)
                    {
                        this.achievements[i].star.gameObject.SetActive(taskManager.tasks[i].IsComplete);
                        this.achievements[i].name.text = taskManager.tasks[i].Desc;
                    }
                    else
                    {
                        FDebug.LogError("achievements[" + i + "] is missing");
                    }
                }
            }
            this.taskGo.SetActive(true);
        }
        ELevelType levelType;
        FSubLevel sublevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (sublevel == null)
        {
            FDebug.LogError("FWinDetail::SetData() level is null, subLevel:" + FGlobalMiscData.ProgressInfo.CurLevelID);
            return;
        }
        levelType = sublevel.levelType;
        // Pass levels show the player-and-mercenary breakdown, Vehicle levels show the vehicle's
        // output alone, and any other type logs an error and leaves the rows unchanged.
        if (levelType != ELevelType.Pass)
        {
            if (levelType != ELevelType.Vehicle)
            {
                FDebug.LogError("level type is error");
            }
            else
            {
                this.ShowVehicleDamege();
            }
        }
        else
        {
            this.ShowNormalOutDamege();
        }
        // Set last, so any early return above leaves this caption unset.
        this.hitHeadLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(0x163), new object[0]);
    }

    /// <summary>
    /// Formats value as a share of valueMax with one truncated decimal via integer per mille: 1234
    /// of 5000 gives 246, shown as 24.6%, while 2500 of 5000 gives 500, shown as 50% with no
    /// decimal. A valueMax of zero or less yields 0% and logs an error.
    /// </summary>
    private string GetPercent(int value, int valueMax)
    {
        string result = string.Empty;
        if (valueMax > 0)
        {
            int permille = value * 1000 / valueMax;
            if (permille % 10 == 0)
            {
                result = permille / 10 + "%";
            }
            else
            {
                result = string.Concat(new object[]
                {
                    permille / 10,
                    ".",
                    permille % 10,
                    "%"
                });
            }
        }
        else
        {
            result = "0%";
            FDebug.LogError("max damage is 0");
        }
        return result;
    }

    private void ShowVehicleDamege()
    {
        FPlayerController controller = FPlayerController.Instance;
        if (this.mainRoleDamge.icon)
        {
            FUICommon.SetItemIconByName(this.mainRoleDamge.icon, "iteml_icon_601001");
        }
        // In a vehicle the main role's row carries the vehicle's whole output, so it reads 100%
        // with a full bar.
        this.mainRoleDamge.damage.text = ((int)controller.DrivenVehicle.DamageOutput).ToString() + " (100%)";
        this.mainRoleDamge.damageSlider.value = 1f;
        // The bar is hidden when no damage was dealt.
        this.mainRoleDamge.damageSlider.gameObject.SetActive(controller.DrivenVehicle.DamageOutput > 0f);
        for (int i = 0; i < this.lansquenetsDamge.Length; i++)
        {
            this.lansquenetsDamge[i].go.SetActive(false);
        }
        this.friendDamge.go.SetActive(false);
        // Repositions after toggling rows so the grid closes the gaps left by hidden ones.
        this.damageGrid.Reposition();
    }

    private void ShowNormalOutDamege()
    {
        // Needs the controller, the mercenary manager and a player pawn; otherwise it logs to file
        // and leaves the rows as they were.
        if (FPlayerController.Instance == null || FPlayerController.Instance.LansqunetMgr == null || FPlayerController.Instance.MyPawn == null || !(FPlayerController.Instance.MyPawn is FPlayerPawn))
        {
            FFileLogger.Log("[FWinDetail]ShowNormalOutDamege::something is null");
            return;
        }
        FInGameLansquenetManager lansqunetMgr = FPlayerController.Instance.LansqunetMgr;
        FPlayerPawn playerPawn = FPlayerController.Instance.MyPawn as FPlayerPawn;
        FLansquenetPawn lansquenetPawn = null;
        // First pass: totalDamage sums player and mercenary output for the percentages, while
        // maxDamage keeps the highest single output so the top dealer's bar is full. Example:
        // player 600 and mercenaries 300 and 100 give a total of 1000 and a max of 600, so the
        // player shows 60% with a full bar and the 300 mercenary shows 30% with a half bar.
        float maxDamage = playerPawn.DamageOutput;
        float totalDamage = playerPawn.DamageOutput;
        float lansquenetDamage = 0f;
        for (int i = 0; i < lansqunetMgr.LansquenetList.Count; i++)
        {
            if (lansqunetMgr.LansquenetList[i].MyPawn != null && lansqunetMgr.LansquenetList[i].MyPawn is FLansquenetPawn)
            {
                lansquenetPawn = (lansqunetMgr.LansquenetList[i].MyPawn as FLansquenetPawn);
                lansquenetDamage = lansquenetPawn.DamageOutput;
                maxDamage = ((maxDamage >= lansquenetDamage) ? maxDamage : lansquenetDamage);
                totalDamage += lansquenetDamage;
            }
        }
        if (this.mainRoleDamge != null)
        {
            string roleGameHeadIcon = FFriendSysManager.Instance.GetRoleGameHeadIcon((ulong)StorageModule.Instance.GetMainRoleGID());
            if (this.mainRoleDamge.icon)
            {
                // Falls back to a fixed item icon when the friend system returns no head icon for
                // the main role.
                if (string.IsNullOrEmpty(roleGameHeadIcon))
                {
                    FUICommon.SetItemIconByName(this.mainRoleDamge.icon, "iteml_icon_205001");
                }
                else
                {
                    FUICommon.SetItemIconByPath(this.mainRoleDamge.icon, roleGameHeadIcon);
                }
            }
            this.mainRoleDamge.damage.text = ((int)playerPawn.DamageOutput).ToString() + " (" + this.GetPercent((int)playerPawn.DamageOutput, (int)totalDamage) + ")";
            this.mainRoleDamge.damageSlider.value = playerPawn.DamageOutput / maxDamage;
            this.mainRoleDamge.damageSlider.gameObject.SetActive(playerPawn.DamageOutput > 0f);
        }
        // Every mercenary row and the friend row are hidden first; the second pass turns on only
        // the rows it fills.
        for (int j = 0; j < this.lansquenetsDamge.Length; j++)
        {
            this.lansquenetsDamge[j].go.SetActive(false);
        }
        this.friendDamge.go.SetActive(false);
        int lansquenetIndex = 0;
        for (int k = 0; k < lansqunetMgr.LansquenetList.Count; k++)
        {
            if (lansqunetMgr.LansquenetList[k].MyPawn != null && lansqunetMgr.LansquenetList[k].MyPawn is FLansquenetPawn)
            {
                lansquenetPawn = (lansqunetMgr.LansquenetList[k].MyPawn as FLansquenetPawn);
                // A hired friend goes into the friend row, using the hired friend's avatar head
                // icon or the fixed fallback icon.
                if (lansquenetPawn.IsFriend)
                {
                    string friendIcon = string.Empty;
                    if (FFriendSysManager.Instance.HireFriendDetail != null)
                    {
                        ResAvatarType localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(FFriendSysManager.Instance.HireFriendDetail.iAvatarResId);
                        if (localAvatarInfo != null)
                        {
                            friendIcon = FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szHeadIconPath);
                        }
                    }
                    if (this.friendDamge.icon)
                    {
                        if (string.IsNullOrEmpty(friendIcon))
                        {
                            FUICommon.SetItemIconByName(this.friendDamge.icon, "iteml_icon_205001");
                        }
                        else
                        {
                            FUICommon.SetItemIconByPath(this.friendDamge.icon, friendIcon);
                        }
                    }
                    this.friendDamge.damage.text = ((int)lansquenetPawn.DamageOutput).ToString();
                    this.friendDamge.damage.text = ((int)lansquenetPawn.DamageOutput).ToString() + " (" + this.GetPercent((int)lansquenetPawn.DamageOutput, (int)totalDamage) + ")";
                    this.friendDamge.damageSlider.value = lansquenetPawn.DamageOutput / maxDamage;
                    this.friendDamge.damageSlider.gameObject.SetActive(lansquenetPawn.DamageOutput > 0f);
                    this.friendDamge.go.SetActive(true);
                }
                else if (lansquenetIndex < this.lansquenetsDamge.Length)
                {
                    // Other mercenaries fill lansquenetsDamge in list order; lansquenetIndex
                    // advances only here, so friends use no slot, and entries beyond the array are
                    // logged.
                    FUICommon.SetItemIcon(lansquenetPawn.lansquenetResId, this.lansquenetsDamge[lansquenetIndex].icon, 0, null);
                    this.lansquenetsDamge[lansquenetIndex].damage.text = ((int)lansquenetPawn.DamageOutput).ToString();
                    this.lansquenetsDamge[lansquenetIndex].damage.text = ((int)lansquenetPawn.DamageOutput).ToString() + " (" + this.GetPercent((int)lansquenetPawn.DamageOutput, (int)totalDamage) + ")";
                    this.lansquenetsDamge[lansquenetIndex].damageSlider.value = lansquenetPawn.DamageOutput / maxDamage;
                    this.lansquenetsDamge[lansquenetIndex].damageSlider.gameObject.SetActive(lansquenetPawn.DamageOutput > 0f);
                    this.lansquenetsDamge[lansquenetIndex].go.SetActive(true);
                    lansquenetIndex++;
                }
                else
                {
                    FDebug.LogError("lansquenetsDamge is out of index, index:" + lansquenetIndex);
                }
            }
        }
        this.damageGrid.Reposition();
    }

    /// <summary>
    /// Hides this panel and opens the HUD's shoot award screen; nothing happens if the HUD or that
    /// screen is absent.
    /// </summary>
    public void OnSure()
    {
        if (this.hud == null)
        {
            return;
        }
        if (this.hud.shootAward == null)
        {
            return;
        }
        this.Hide();
        this.hud.shootAward.Show();
    }

    /// <summary>
    /// Both checks must pass before anything happens; after that, expedition mode exits back to the
    /// mode entry and other modes reopen the fight-win screen.
    /// </summary>
    public void OnReturn()
    {
        if (this.hud == null)
        {
            return;
        }
        if (this.hud.shootAward == null)
        {
            return;
        }
        this.Hide();
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        }
        else
        {
            this.hud.fightWin.Show();
        }
    }

    /// <summary>
    /// Leaves the battle with the play-again exit type; no HUD is needed.
    /// </summary>
    public void OnAgain()
    {
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
    }
}
