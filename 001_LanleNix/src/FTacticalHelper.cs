/// <summary>
/// Answers yes/no questions about what a unit can do from a weapon ID and a skill ID, using the
/// constants below. The assault and fire-control checks look only at the weapon, and are true just
/// for the assault gun and machine gun IDs. The cure, grenade, poison grenade and rocket checks
/// look only at the skill, and each is true for exactly one skill ID.
/// </summary>
public class FTacticalHelper {
    public const int Assault_Gun_ID = 105001;
    public const int Machine_Gun_ID = 108004;
    public const int Sniper_Gun_ID = 106002;
    public const int Shot_Gun_ID = 107003;

    /// <summary>
    /// Skill 0 matches none of the skill checks, so every skill-based method returns false for it.
    /// </summary>
    public const int Skill_ID_None = 0;
    public const int Skill_ID_ThrowGrenade = 1;
    public const int Skill_ID_Cure = 2;
    public const int Skill_ID_LanuchRocket = 3;
    public const int Skill_ID_Technology = 4;
    public const int Skill_ID_GrenadePoison = 5;

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanAssault(int weaponId, int skillId) {
        // Only weaponId decides the result: 108004 gives true, while 106002 or any unlisted ID
        // such as 0 gives false.
        switch (weaponId) {
        case Assault_Gun_ID:
        case Machine_Gun_ID:
                return true;
        case Sniper_Gun_ID:
        case Shot_Gun_ID:
                return false;
            default:
                return false;
        }
    }

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanFireControl(int weaponId, int skillId) {
        // Same weapon rule as CanAssault, so the two always agree for any weaponId.
        switch (weaponId) {
        case Assault_Gun_ID:
        case Machine_Gun_ID:
                return true;
        case Sniper_Gun_ID:
        case Shot_Gun_ID:
                return false;
            default:
                return false;
        }
    }

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanCure(int weaponId, int skillId) {
            // Only skillId decides the result: 2 gives true whatever weaponId is.
            if (skillId == Skill_ID_Cure) {
                return true;
            } else {
                return false;
            }
    }

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanThrowGrenade(int weaponId, int skillId) {
        if (skillId == Skill_ID_ThrowGrenade) {
            return true;
        } else {
            return false;
        }
    }

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanThrowGrenadePoison(int weaponId, int skillId) {
        if (skillId == Skill_ID_GrenadePoison) {
            return true;
        } else {
            return false;
        }
    }

    /// <param name="weaponId">Weapon identifier.</param>
    /// <param name="skillId">Skill identifier.</param>
    public static bool CanLaunchRocket(int weaponId, int skillId) {
        if (skillId == Skill_ID_LanuchRocket) {
            return true;
        } else {
            return false;
        }
    }
}
