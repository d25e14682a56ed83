/*
 * Runs the recall system as a front-end state. Entering shows its panel with the top-left bar;
 * exiting hides the recall, summon-friends and older-welfare panels and the top-left bar, each
 * only if it exists.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 召回状态
/// </summary>
public class FFEHaulBackState : FFEStateBase
{

    public FFEHaulBackState()
    {
            
    }


    public override bool OnEnter()
    {
        FFrontEndHUD.Instance.HaulbackSys.Show();
        FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        return true;
    }


    public override void OnExit()
    {
        if(FFrontEndHUD.Instance._haulbackSys)
        {
            FFrontEndHUD.Instance._haulbackSys.Hide();
        }
        if (FFrontEndHUD.Instance._summonFriends)
        {
            FFrontEndHUD.Instance._summonFriends.Hide();
        }

        if (FFrontEndHUD.Instance._olderWelfare)
        {
            FFrontEndHUD.Instance._olderWelfare.Hide();
        }

        if (FFrontEndHUD.Instance._leftTopPanel)
        {
            FFrontEndHUD.Instance._leftTopPanel.SetActiveState(false);
        }
    }
}
