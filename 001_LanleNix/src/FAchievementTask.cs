/*
 * Concrete achievement record that keeps FAchievementBase's behavior unchanged.
 */
using protocol;

public class FAchievementTask : FAchievementBase
{
}
