/// <summary>
/// Value IDs of a weapon buff's modifications (BuffModification.iValueID): damage is 1001 and
/// fire rate 1004, the two that change what a shot does.
/// </summary>
public enum EBaseAttributeValueId
{
    EBA_Damage = 1001,
    EBA_AmmoPerCharge = 1002,
    EBA_CriticalProbability = 1003,
    EBA_SetFireRate = 1004,
    EBA_AddGoldValue = 1005,
    EBA_AddGoldPercent = 1006,
    EBA_GoldChangedInUI = 1007,
    EBA_AddScoreValue = 1008,
    EBA_AddScorePercent = 1009,
    EBA_ScoreChangedInUI = 1024,
    EBA_EscapeReloadWhenSwap = 1025,
    EBA_FastReload = 1026,
    EBA_SpecialBehaviour = 1027,
}
