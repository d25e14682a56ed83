/// <summary>Events of the player's buffs and weapon list.</summary>
public enum InterfaceMgr
{
    FIRE_BUFF_DATA_EVENT = 6101,
    ERASE_BUFF_DATA_EVENT = 6102,
    GENERATE_WEAPON_LIST = 6103,
}
