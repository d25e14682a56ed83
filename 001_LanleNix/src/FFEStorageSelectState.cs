/*
 * Screen state for storage selection. On entry it shows the left-top panel, hides the left-bottom
 * panel and the shown character, and opens the selection pane. On exit it closes the top panel and
 * the pane, plus any weapon-compare or batch-decompose popups that are present.
 */
using UnityEngine;

public class FFEStorageSelectState : FFEStateBase
{
    public override bool OnEnter()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        }

        if (FFrontEndHUD.Instance.leftBottomPanel != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }

        if (FFrontEndHUD.Instance.uiStorageSelectPane != null)
        {
            FFrontEndHUD.Instance.uiStorageSelectPane.ShowPanel();
        }

        return true;
    }

    public override void OnExit()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.uiStorageSelectPane != null)
        {
            FFrontEndHUD.Instance.uiStorageSelectPane.ClosePanel();
        }

        //装备对比
        if(FFrontEndHUD.Instance.weaponCompare)
        {
            FFrontEndHUD.Instance.weaponCompare.HideWeaponCompare();
        }
        //分解界面
        if( FFrontEndHUD.Instance.weaponUIPopBatchDecompose)
        {
            FFrontEndHUD.Instance.weaponUIPopBatchDecompose.OnHide();
        }
        if(FFrontEndHUD.Instance.weaponUIPopBatchDecomposeBack)
        {
            FFrontEndHUD.Instance.weaponUIPopBatchDecomposeBack.OnHide();
        }
    }
}
