/// <summary>Size limits of the challenge bag and drops.</summary>
public static class GlobalDefinition
{
    public const int PLAYER_BAG_MAX_ITEMTYPE_COUNT = 20;
    public const int CHLG_MAX_ELITGOBLINDROP = tdrStruct.tdrStructMacros.MAX_GOBLINS_DROP_COUNT;
}
