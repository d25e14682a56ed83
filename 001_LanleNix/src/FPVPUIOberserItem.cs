/*
 * One head icon in the observer list, showing a tracked player's level, head icon, health bar and
 * death marker. UpdateInfo resolves the pawn from the assigned controller and must run before
 * UpdateHP, which reads only the cached pawn and otherwise does nothing.
 */
using UnityEngine;

public class FPVPUIOberserItem : MonoBehaviour 
{
    public UITexture headTex;
    public UISlider hpbar;
    public GameObject selectArrow;
    public UILabel lvLabel;
    public GameObject deathObject;

    //对应的场景角色
    [HideInInspector]
    public FPlayerPawn playerpawn;
    [HideInInspector]
    public FController controller;
    /// <summary>
    /// 更新同队玩家头像及血条信息
    /// </summary>
    public void UpdateInfo()
    {
        if (controller == null)
        {
            FDebug.LogError("controller is null");
            return;
        }
        // The pawn is read again from the controller on every call; a pawn that is not an
        // FPlayerPawn gives null and an error log.
        playerpawn = controller.MyPawn as FPlayerPawn;
        if (playerpawn == null)
        {
            FDebug.LogError("Fplayerpaw is null");
            return;
        }
        if (this.lvLabel != null)
        {
            this.lvLabel.text = playerpawn.level.ToString();
        }

        tdrStruct.ResAvatarType AvatarRes = StorageModule.Instance.GetLocalAvatarInfo(playerpawn.avaterId);

        if (AvatarRes != null && this.headTex != null)
        {
            FUICommon.LoadUITexture(FTableMgr.BytesToString(ref AvatarRes.stAvatorDesc.szHeadIconPath), this.headTex);
        }

        this.UpdateHP();

    }
    /// <summary>
    /// 当有玩家收到伤害时刷新当前玩家头像下方血条显示
    /// </summary>
    public void UpdateHP()
    {
        if (playerpawn == null)
        {
            return;
        }

        if (playerpawn != null && this.hpbar != null)
        {
            // The bar shows the fraction of max health, so 75 of 100 gives 0.75; the cast to float
            // avoids integer division.
            this.hpbar.value = playerpawn.Health / (float)playerpawn.maxHealth;
        }

        // The death marker shows at zero health or below and hides again after a respawn refresh.
        if (playerpawn.Health <= 0)
        {
            this.deathObject.SetActive(true);
        }
        else
        {
            this.deathObject.SetActive(false);
        }

    }
}
