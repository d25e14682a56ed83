/*
 * Shows the expedition victory screen: fight statistics, one card per party member with its damage
 * share, and whether another expedition level can be played. Awake registers the screen with the
 * HUD, which OnDestroy undoes, and loads the tips text. Show fills the first card with the player
 * and the following cards with mercenaries in list order, then clears the rest. The buttons send
 * the expedition report and then exit the game, either back to the mode or to play again.
 */
using System;
using UnityEngine;

public class FWinExpedition : MonoBehaviour
{
    public UILabel time;

    public UILabel killNum;

    public UILabel multiKill;

    public UILabel headShot;

    /// <summary>
    /// Slot 0 is the player; slots 1 onward are mercenaries.
    /// </summary>
    public FWinExpeditionRole[] roleList;

    public Transform playAgain;

    public UILabel tips;

    private void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.winExpedition = this;
        }
        this.tips.text = FTableMgr.Instance.GetPopMsgStr(700629);
    }

    private void OnDestroy()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.winExpedition = null;
        }
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
        if (this.time)
        {
            DateTime fightTime = new DateTime((long)FTaskResult.GameFightTime * 10000000L);
            this.time.text = fightTime.ToString("HH:mm:ss");
        }
        if (this.killNum)
        {
            this.killNum.text = FTaskManager.Instance.TotalKillCount.ToString();
        }
        if (this.multiKill)
        {
            this.multiKill.text = FTaskManager.Instance.MaxMultiKill.ToString();
        }
        if (this.headShot)
        {
            this.headShot.text = FTaskManager.Instance.HitHeadNum.ToString();
        }
        if (FPlayerController.Instance == null || FPlayerController.Instance.LansqunetMgr == null || FPlayerController.Instance.MyPawn == null || !(FPlayerController.Instance.MyPawn is FPlayerPawn))
        {
            FFileLogger.Log("[FWinDetail]ShowNormalOutDamege::something is null");
            return;
        }
        FInGameLansquenetManager lansqunetMgr = FPlayerController.Instance.LansqunetMgr;
        FPlayerPawn playerPawn = FPlayerController.Instance.MyPawn as FPlayerPawn;
        FLansquenetPawn lansquenetPawn = null;
        // Percentages on each card are shares of this total of player and mercenary output.
        float totalDamage = playerPawn.DamageOutput;
        for (int i = 0; i < lansqunetMgr.LansquenetList.Count; i++)
        {
            if (lansqunetMgr.LansquenetList[i].MyPawn != null && lansqunetMgr.LansquenetList[i].MyPawn is FLansquenetPawn)
            {
                lansquenetPawn = (lansqunetMgr.LansquenetList[i].MyPawn as FLansquenetPawn);
                totalDamage += lansquenetPawn.DamageOutput;
            }
        }
        if (this.roleList.Length > 0)
        {
            this.roleList[0].SetData(playerPawn, null, totalDamage);
        }
        int lansquenetIndex = 0;
        for (int j = 1; j < this.roleList.Length; j++)
        {
            // Cards take list entries in order, and lansquenetIndex advances only when a card is
            // filled.
            if (lansquenetIndex < lansqunetMgr.LansquenetList.Count && lansqunetMgr.LansquenetList[lansquenetIndex].MyPawn != null && lansqunetMgr.LansquenetList[lansquenetIndex].MyPawn is FLansquenetPawn)
            {
                lansquenetPawn = (lansqunetMgr.LansquenetList[lansquenetIndex].MyPawn as FLansquenetPawn);
                this.roleList[j].SetData(null, lansquenetPawn, totalDamage);
                lansquenetIndex++;
                // SetData sets deadFlag, so this check must follow it. When a mercenary died, more
                // levels remain and the play-again tutorial has not been triggered yet, the flag
                // is set, a switch request is sent and the tutorial is created, so it fires once.
                if (this.roleList[j].deadFlag.activeSelf && FGameRoot.Instance.expeditionMgr.expeditionState.iProgress + 1 < FGameRoot.Instance.expeditionMgr.levelsInfo.bLevelCnt && !FGlobalMiscData.Instance.IsTutorialExpeditionPlayAgain)
                {
                    FGlobalMiscData.Instance.IsTutorialExpeditionPlayAgain = true;
                    FGameRoot.Instance.loginMgr.HandleSwitchChangeReq(4096UL, true);
                    FTutorialManager.Instance.CreateTutorial(FTutorialType.ExpeditionPlayAgain);
                }
            }
        }
        // Cards past the player and every listed mercenary get the empty placeholder; with 2
        // mercenaries, cards 3 onward are cleared.
        lansquenetIndex = lansqunetMgr.LansquenetList.Count + 1;
        for (int k = lansquenetIndex; k < this.roleList.Length; k++)
        {
            this.roleList[k].SetData(null, null, 0f);
        }
        // Another level remains while iProgress + 1 < bLevelCnt: with 5 levels, progress 3 still
        // shows the tips and play-again button, and progress 4 hides both.
        if (FGameRoot.Instance.expeditionMgr.expeditionState.iProgress + 1 < FGameRoot.Instance.expeditionMgr.levelsInfo.bLevelCnt)
        {
            this.tips.transform.parent.gameObject.SetActive(true);
            this.playAgain.gameObject.SetActive(true);
        }
        else
        {
            this.tips.transform.parent.gameObject.SetActive(false);
            this.playAgain.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }

    public void OnBtnOnClick()
    {
        // The report is sent before ExitGameInner; the second argument is false here and true when
        // playing again.
        FGameRoot.Instance.expeditionMgr.HandleCrusadeReportReq(true, false);
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    public void OnBtnAgainClick()
    {
        FGameRoot.Instance.expeditionMgr.HandleCrusadeReportReq(true, true);
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
    }
}
