/*
 * Two soldier tag codes, numbered 1 and 2.
 */
namespace tdrStruct
{
    public enum SoldierTagEnum
    {
        SOLIDER_TAG_PURE_CAMERA_LOCK_PLAYER = 1,
        SOLIDER_TAG_CAMERA_LOCK_BY_DELAY = 2,
    }
}
