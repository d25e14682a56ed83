/*
 * Buff source kinds numbered 0 to 15, with 0 meaning unknown.
 */
namespace protocol
{
    public enum BuffSrcType
    {
        BST_UNKNOWN = 0,
        BST_SKILL = 1,
        BST_Weapon = 2,
        BST_WeaponSkill = 3,
        BST_WeaponSkillInterAct = 4,
        BST_TAG = 5,
        BUFF_SRC_PICK = 6,
        /// <summary>
        /// This name shares 6 with BUFF_SRC_PICK, and EN_BUFF_SRC_TYPE_PARALLEL shares 8 with
        /// BUFF_SRC_PARALLEL_ATTR, so both names of a pair compare equal.
        /// </summary>
        BUFF_SRC_PICKUP = 6,
        BUFF_SRC_SOLDIER = 7,
        BUFF_SRC_PARALLEL_ATTR = 8,
        EN_BUFF_SRC_TYPE_PARALLEL = 8,
        EN_BUFF_SRC_TYPE_ARMOR = 9,
        BUFF_SRDTYPE_TRIGGER = 10,
        BuffSrc_Executor = 11,
        InMatchShow = 12,
        PlayerBless = 13,
        RuneBless = 14,
        Spefic = 15,
    }
}
