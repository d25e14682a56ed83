/*
 * Shows the character avatar panel, configured by three static fields that are read on entry: the
 * target avatar, the entry type and the shop id. OnEnter passes them to the panel, shows the
 * top-left panel and hides the bottom-left one. OnExit hides the avatar and top-left panels and
 * resets the shop id to zero.
 */
using UnityEngine;

public class FFECharacterAvatarState : FFEStateBase
{
    public enum EnterType
    {
        EnterType_Shop = 0,
        EnterType_Other = 1,
    }

    private FFrontEndHUD mHud;

    public static int avatarShopId = 0;
    public static int targetAvatarID = 0;
    public static EnterType enterType = EnterType.EnterType_Other;

    public override bool OnEnter()
    {
        mHud = FFrontEndHUD.Instance;

        if (mHud == null)
        {
            FFileLogger.Log("[FFECharacterAvatarState]::OnEnter nHud is null");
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

        // The check uses the implicit bool conversion of the HUD and panel objects, and the panel
        // call is skipped when either check fails.
        if (mHud && mHud.charactorAvatarPanel)
        {
            mHud.charactorAvatarPanel.ShowCharactorAvatar(targetAvatarID, enterType, avatarShopId);
        }

        return true;
    }

    public override void OnExit()
    {
        // Only the shop id is reset; targetAvatarID and enterType keep their values for the next
        // entry.
        avatarShopId = 0;
        if (mHud && mHud.charactorAvatarPanel)
        {
            FDebug.Log("[FFECharacterAvatarState]::OnExit mHud.charactorAvatarPanel = " + mHud.charactorAvatarPanel);
            mHud.charactorAvatarPanel.HideCharactorAvatar();
        }

        if (mHud && mHud._leftTopPanel != null)
        {
            mHud._leftTopPanel.SetActiveState(false);
        }
    }
}
