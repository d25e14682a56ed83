/*
 * Keeps the role-level info from before and after a level gain and hands both to the HUD's
 * levelUpPanel on Show. OnDestroy drops both references, so a Show after OnDestroy passes nulls to
 * the panel.
 */
using UnityEngine;


public class FPopUILevelUp : FPopUIBase
{
    protected FRoleLvBaseInfo lastLvInfo;
    protected FRoleLvBaseInfo curLvInfo;

    public FPopUILevelUp(FRoleLvBaseInfo lastLvInfo, FRoleLvBaseInfo curLvInfo)
    {
        this.type = EPopUIType.LevelUp;
        this.lastLvInfo = lastLvInfo;   
        this.curLvInfo  = curLvInfo;    
    }

    public override void OnDestroy()
    {
        this.lastLvInfo = null;
        this.curLvInfo = null;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        FFrontEndHUD.Instance.levelUpPanel.SetData(this.lastLvInfo, this.curLvInfo);
        FFrontEndHUD.Instance.levelUpPanel.Show();
        return true;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        // Hide skips the panel when the underscored member is unset.
        if (FFrontEndHUD.Instance._levelUpPanel)
        {
            FFrontEndHUD.Instance._levelUpPanel.Hide();
        }
    }
}
