/// <summary>
/// Trigger event ids of the parallel attributes (ResParallelAttr.iTriggerEventID): the moment a
/// pawn's or a weapon's parallel attribute fires. 2 is the weapon shot and 9 the active trigger, as
/// FWeapon_ShotGun, FWeaponCSK2 and FUIActorUtil use them.
/// </summary>
public enum PARA_ATTR_EVENT
{
    BLOODY_TRIGGER_WEARPON_EQUIP = 1,
    BLOODY_TRIGGER_WEARPON_SHOT = 2,
    BLOODY_TRIGGER_WEARPON_HURT_BY_HEADSHOT = 3,
    BLOODY_TRIGGER_WEAR_ATTACK = 4,
    PARA_ATTR_EVENT_LOWHEALTH = 5,
    PARA_ATTR_EVENT_LV = 6,
    PARA_ATTR_EVENT_ENTERLEVEL = 7,
    PARA_ATTR_EVENT_INVISBILE = 8,
}
