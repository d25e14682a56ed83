namespace protocol
{
    /// <summary>
    /// The kind of source a buff is reported with (sent as a byte in the add-buff request).
    /// Several callers name the same source differently; those names share its value.
    /// </summary>
    public enum BuffSrcType
    {
        BST_UNKNOWN = 0,
        BuffSrc_Executor = 1,
        BST_Weapon = 2,
        BST_WeaponSkill = 3,
        BST_WeaponSkillInterAct = 4,
        BST_SKILL = 5,
        BUFF_SRC_PICKUP = 6,
        BUFF_SRC_PICK = BUFF_SRC_PICKUP,
        BUFF_SRC_SOLDIER = 7,
        BUFF_SRDTYPE_TRIGGER = 8,
        EN_BUFF_SRC_TYPE_PARALLEL = 9,
        BUFF_SRC_PARALLEL_ATTR = 10,
        EN_BUFF_SRC_TYPE_ARMOR = 11,
        PlayerBless = 12,
        RuneBless = 13,
        Spefic = 14,
        InMatchShow = 15,
        BST_TAG = 16,
    }
}
