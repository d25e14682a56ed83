/// <summary>Defence buff sub types: against bullets and each weapon kind, and the helmet.</summary>
public enum BUFF_SUB_TYPE
{
    BUFF_SUB_TYPE_BULLET_DEFEND = 1,
    BUFF_SUB_TYPE_RIFLE_DEFEND = 2,
    BUFF_SUB_TYPE_SNIPER_DEFEND = 3,
    BUFF_SUB_TYPE_HEAVY_DEFEND = 4,
    BUFF_SUB_TYPE_SHOTGUN_DEFEND = 5,
    BUFF_SUB_TYPE_HELMET_DEFEND = 6,
}
