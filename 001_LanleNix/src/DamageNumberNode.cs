/*
 * Enums for floating damage numbers: fly direction, display stage and text style. Direction and
 * stage each end with a NONE value of 3; the style values run 0 to 7 with no none entry.
 */
using UnityEngine;

public enum DamageNumberFlyDir
{
    NUMBER_FLY_DIR_RANDOM = 0,
    NUMBER_FLY_DIR_LEFT = 1,
    NUMBER_FLY_DIR_RIGHT = 2,
    NUMBER_FLY_DIR_NONE = 3,
};

public enum DamageNumberStage
{
    DAMAGE_NUMBER_STAGE_RISE = 0,
    DAMAGE_NUMBER_STAGE_STAY = 1,
    DAMAGE_NUMBER_STAGE_DISAPEAR = 2,
    DAMAGE_NUMBER_STAGE_NONE = 3,
};

public enum DamageNumberType
{
    TEXT_HEADSHOT = 0,
    TEXT_CRITSHOT = 1,
    TEXT_PARALLEL = 2,
    TEXT_COMMSHOT = 3,
    TEXT_PARALLEL_ICE = 4,
    TEXT_PARALLEL_DRAGON = 5,
    TEXT_PARALLEL_T2 = 6,
    TEXT_EXCRITSHOT = 7,
}
