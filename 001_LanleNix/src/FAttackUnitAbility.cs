/*
 * Attack ability that only validates its target. Init rejects any parameter that is not an
 * FAttackUnitParam and otherwise stores its target pawn. Update then reports Failure while the
 * target is null or dead and Success otherwise, so it never stays Running.
 */
using UnityEngine;
using protocol;


public class FAttackUnitParam : FAbilityParam
{
    public FPawn target;
}

public class FAttackUnitAbility : FAbility
{
    public FAttackUnitAbility(FAIController c) : base(c)
    {
    }

    protected FPawn target;

    public override bool Init(FAbilityParam in_param)
    {
        if (!(in_param is FAttackUnitParam))
        {
            return false;
        }

        FAttackUnitParam param = in_param as FAttackUnitParam;
        target = param.target;

        return true;
    }

    public override ERunningState Update()
    {
        if (target == null || target.isDead)
        {
            return ERunningState.Failure;
        }

        return ERunningState.Success;
    }

    public override void Stop()
    {
    }

    public override void Pause(bool paused)
    {
        base.Pause(paused);
    }
}
