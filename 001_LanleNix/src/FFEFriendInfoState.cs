/*
 * Runs the friend detail view as a front-end state. Entering previews the currently shown friend's
 * character on the right, turns on the top-left bar and shows the friend panel; exiting hides the
 * panel and the top-left bar.
 */
using protocol;

/// <summary>
/// 好友信息状态
/// </summary>
public class FFEFriendInfoState : FFEStateBase
{
    private FFrontEndHUD mHud;

    public FFEFriendInfoState()
    {
        
    }

    public override bool OnEnter()
    {
        //初始化面板 逻辑

        mHud = FFrontEndHUD.Instance;
        // Entry fails unless both the HUD and its friend panel exist. The character preview and
        // the top-left bar are optional.
        if (null == mHud || null == mHud.FriendPanel)
        {
            FDebug.LogError("FFETeamState OnEnter not Find FFrontEndHUD or FUITeamInfoGroup.");
            return false;
        }

        if(mHud.uiShowCharacterCtrl != null)
        {
            FriendDetailRes mlData = FFriendSysManager.Instance.GetNowShowFriendData();

            if (mlData != null)
            {
                int resId = mlData.stFriendRoleInfo.iResId;

                // A resource id of 0 is replaced by DEFAULT_AVATAR_ID, so a friend without one
                // still gets a character preview.
                if (resId == 0)
                {
                    resId = FGlobalPlayerData.DEFAULT_AVATAR_ID;
                }

                mHud.uiShowCharacterCtrl.ShowCharacter(FShowCharacterController.MoveType.Right, resId);
            }
            
        }

        if (mHud.leftTopPanel != null)
        {
            mHud.leftTopPanel.SetActiveState(true);
        }

        mHud.FriendPanel.Show(true);

        return true;
    }

    public override void OnExit()
    {
        //销毁面板 逻辑
        if (null == mHud || null == mHud.FriendPanel)
        {
            FDebug.LogError("FFETeamState OnExit not Find FFrontEndHUD or FUITeamInfoGroup.");
            return;
        }

        mHud.FriendPanel.Hide();

        mHud.leftTopPanel.SetActiveState(false);

    }
}
