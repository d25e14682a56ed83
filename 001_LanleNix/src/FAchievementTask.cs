using protocol;
using tsf4g_csharp;

/// <summary>
/// Concrete achievement type with the base behaviour unchanged.
/// </summary>
public class FAchievementTask : FAchievementBase
{
}
