/// <summary>Constants of the mercenary lists and the enemy warning.</summary>
public static class FConstants
{
    /// <summary>The mercenaries a substitute scheme holds.</summary>
    public const int MAX_ON_BATTLE_LANS_COUNT = protocol.protocolMacros.MAX_LANS_OPT_COUNT;
    /// <summary>A play list change that moves a mercenary to a position.</summary>
    public const int NET_PLAY_LIST_INEX_TYPE_POS = (int)protocol.ChangeTypeMacros.LANSQUENET_CHANGE;

    /// <summary>The soldier table's tags for the enemy warning icon; 0 is none.</summary>
    public static class DamageTag
    {
        public const int SHOOT_AMMO_TAG = 1;
        public const int SLASH_AMMO_TAG = 2;
        public const int GOBLIN_TAG = 3;
    }
}
