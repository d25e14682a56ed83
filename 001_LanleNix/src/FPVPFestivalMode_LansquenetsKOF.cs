/*
 * Replaces a fallen mercenary unit with the next one in its team's line-up by starting async
 * creation of a simulated controller. Only OnDied does work; the other hooks are empty.
 */
using UnityEngine;

//疯狂雇佣兵 
public class FPVPFestivalMode_LansquenetsKOF : FPVPFestivalModeBase
{
    public FPVPFestivalMode_LansquenetsKOF()
    {
    }

    public override void EnterGame()
    {
    }

    public override void ExitGame()
    {

    }

    public override void UIRootLoadUI()
	{
		if( FPlayerController.Instance.myHUD.lansPKPanel == null )
		{
		}
	}

	public override void StartGameLoadUI()
	{
	}

    public override void OnDied(FPawn victim, FPawn killer)
    {
        if (null == victim)
        {
            return;
        }

        // Victims of any other pawn type are logged and get no replacement.
        if (!(victim is FLansquenetPawn))
        {
            FDebug.LogError("victim is not FLansqunetPawn, don't create next Lansqunet!");
            return;
        }

        // The next player's data is looked up by the victim's id and team; if none is left,
        // nothing is created.
        protocol.CSMatchPlayerData nextData = FGameManager.Instance.MatchMsgDispatcher.GetNextMatchPlayerData(victim.GetID(), victim.teamNum);
        if (null == nextData)
        {
            FDebug.LogForDebug("Cache Next Pawn failed, victim=" + victim + ",victim.teamNum=" + victim.teamNum + ",pawnId=" + victim.GetID());
            return;
        }

        FGameManager.Instance.PVPModeMsgDispatcher.AsynCreateSimController(nextData);
    }

}
