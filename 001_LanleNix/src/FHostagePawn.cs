/*
 * A hostage pawn whose damage is filtered by who causes it. Separate flags cover players, bots and
 * lansquenets, and an ID list covers specific bots. Falling out of the world is ignored instead of
 * killing it.
 */
using UnityEngine;

public class FHostagePawn: FPawn
{
    public bool canHurtByBot;
    public bool canHurtByLansquenet;
    public int[] canHurtByBotIDList;
    public bool canHurtByPlayer = true;

    protected override void Awake()
    {
        base.Awake();
        pawnCat = protocol.EPawnCategory.PAWN_CAT_HOSTAGE;
    }

    /// <summary>
    /// Each rule that matches calls base.TakeDamage on its own and the results are added up. A bot
    /// that has canHurtByBot set and whose npcResId is also in the list is damaged twice. Only the
    /// player branch passes weaponSunder on to the base method.
    /// </summary>
    public override int TakeDamage(int damage, FPawn instigatedBy, Vector3 hitLocation, Vector3 momentum, DamageType damageType, float weaponSunder = 0)
    {
        int finalDamage = 0;

        if (instigatedBy is FPlayerPawn && canHurtByPlayer)
        {
            finalDamage += base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType, weaponSunder);
        }

        if (instigatedBy is FBotPawn && canHurtByBot)
        {
            finalDamage += base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        }

        // Zero entries in the list are skipped. A null instigator never matches an ID, although
        // reading Length still needs the array to be assigned.
        if (canHurtByBotIDList.Length > 0)
        {
            for (int i = 0; i < canHurtByBotIDList.Length; i++)
            {
                if (canHurtByBotIDList[i] != 0 && instigatedBy != null && instigatedBy.npcResId == canHurtByBotIDList[i])
                {
                    finalDamage += base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
                }
            }
        }

        if (instigatedBy is FLansquenetPawn && canHurtByLansquenet)
        {
            finalDamage += base.TakeDamage(damage, instigatedBy, hitLocation, momentum, damageType);
        }

        return finalDamage;
    }

    public override void Suicide(protocol.SuicideReason reason)
    {
        // Returning here keeps the hostage alive when it falls out of the world; every other
        // reason goes on to the base suicide.
        if (reason == protocol.SuicideReason.SUICIDE_FELL_OUT_WORLD)
        {
            return;
        }
        base.Suicide(reason);
    }
}
