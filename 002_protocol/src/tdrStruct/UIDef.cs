/*
 * Integer constants in two groups: equip slots numbered 1 to 4 and weapon types numbered 11 to 14,
 * so the two ranges never overlap.
 */
namespace tdrStruct
{
    public class UIDef
    {
        public const int UIDTWEAPONEQUIP_MAJOR = 1;
        public const int UIDTWEAPONEQUIP_VICE = 2;
        public const int UIDTWEAPONEQUIP_SPARE = 3;
        public const int UIDTWEAPONEQUIP_APPLY = 4;
        public const int UIDTWEAPONTYPE_RIFLE = 11;
        public const int UIDTWEAPONTYPE_SHOTGUN = 12;
        public const int UIDTWEAPONTYPE_SMG = 13;
        public const int UIDTWEAPONTYPE_SNIPER = 14;
    }
}
