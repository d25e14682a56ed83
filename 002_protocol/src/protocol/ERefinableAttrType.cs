/*
 * Numbers the refinable attribute kinds from 1 to 10 with no gaps. No member is 0, so a
 * default-initialized value matches no name.
 */
namespace protocol
{
    public enum ERefinableAttrType
    {
        ERefinableAttrType_Damage = 1,
        ERefinableAttrType_ShotRate = 2,
        ERefinableAttrType_Capacity = 3,
        ERefinableAttrType_ReloadTime = 4,
        ERefinableAttrType_Crit = 5,
        ERefinableAttrType_AP = 6,
        ERefinableAttrType_Kickback = 7,
        ERefinableAttrType_ControlRange = 8,
        ERefinableAttrType_EffectRange = 9,
        ERefinableAttrType_Prease = 10,
    }
}
