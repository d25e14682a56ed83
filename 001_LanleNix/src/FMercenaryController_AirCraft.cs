/*
 * Mercenary controller for an aircraft unit that ends itself when OWN_AIR_CRAFT_ANI_END arrives.
 * The listener is attached and detached along with the base events. On that event the pawn
 * suicides, and its controller object, or the pawn object if there is no controller, is returned
 * to the unit pool. The controller also chooses which action sender reports its actions and draws
 * a two-point aim line.
 */
using UnityEngine;

public class FMercenaryController_AirCraft : FMercenaryController
{
    public LineRenderer aimLineRender;
    public Transform aircraftWeapon;

    public override void AttachEvent()
    {
        base.AttachEvent();
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.OWN_AIR_CRAFT_ANI_END);
    }

    public override void DetachEvent()
    {
        base.DetachEvent();
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.OWN_AIR_CRAFT_ANI_END);
    }

    protected override void InitControllerActionSender()
    {
        // PVP gets no sender. In team PVE, only a unit whose parent pawn is player-controlled gets
        // an FMatchMsgSender; elsewhere, except on award levels, it gets an FLevelActionSender.
        // Existing components are reused.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            return;
        }
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            //我是玩家的随从时，添加FMatchMsgSender，上传数据。否则不添加FMatchMsgSender。
            if (myPawn && myPawn.ParentPawn && myPawn.ParentPawn.controller is FPlayerController)
            {
                actionSender = GetComponent<FMatchMsgSender>();
                if (actionSender == null)
                {
                    actionSender = gameObject.AddComponent<FMatchMsgSender>();
                }
            }
        }
        else if (!FGlobalMiscData.Instance.IsAwardLevel())
        {
            actionSender = GetComponent<FLevelActionSender>();
            if (actionSender == null)
            {
                actionSender = gameObject.AddComponent<FLevelActionSender>();
            }
        }
    }

    public override bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        base.OnFireEvent(key, param1, param2);
        switch (key)
        {
            case FEventDefine.OWN_AIR_CRAFT_ANI_END:

                if (MyPawn)
                {
                    MyPawn.Suicide(protocol.SuicideReason.SRT_KILL);
                    if (MyPawn.controller)
                    {
                        FPoolUtils.Despawn(MyPawn.controller.gameObject, EPoolType.Unit);
                    }
                    else
                    {
                        FPoolUtils.Despawn(MyPawn.gameObject, EPoolType.Unit);
                    }
                }
                break;
            default:
                break;
        }
        // Returns false whatever the key.
        return false;
    }

    //更新直线渲染
    public void UpdateAimLineRender(Vector3 startPos, Vector3 endPos)
    {
        if (aimLineRender == null)
        {
            return;
        }
        if (aircraftWeapon)
        {
            // Turns the weapon to face the end point; the line is then drawn from the start point
            // to the end point.
            aircraftWeapon.LookAt(endPos);
        }
        aimLineRender.SetPosition(0, startPos);
        aimLineRender.SetPosition(1, endPos);
    }
};
