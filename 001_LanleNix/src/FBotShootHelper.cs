using UnityEngine;

/// <summary>
/// Keeps a bot's shots near its standard hit percent: it counts shots and hits at the current
/// target, and widens the bullet spread while the bot hits more often than it should, narrowing
/// it while it hits less.
/// </summary>
public class FBotShootHelper : MonoBehaviour
{
    private Transform target;
    private int standardHitPercent = 50;
    private int shootCount = 0;
    private int hitCount = 0;

    public void SetTarget(Transform newTarget)
    {
        if (newTarget != target)
        {
            ResetStatistic();
        }
        target = newTarget;
    }

    public void SetStandardHitPercent(int percent)
    {
        standardHitPercent = Mathf.Clamp(percent, 0, 100);
    }

    public int GetStandardHitPercent()
    {
        return standardHitPercent;
    }

    public void IncreaseShootCount(bool isHit)
    {
        shootCount++;
        if (isHit)
        {
            hitCount++;
        }
    }

    public void ResetStatistic()
    {
        shootCount = 0;
        hitCount = 0;
    }

    /// <summary>
    /// The scale for the spread of the next shot. Before the first shot there is nothing to
    /// correct, and the spread is left as it is. Each point of hit percent above the standard adds
    /// 2% to the spread, each point below takes 2% off, from 0 to 3 times.
    /// </summary>
    public float GetShootRadiusScale(out bool unchangeTraceScale)
    {
        if (shootCount <= 0)
        {
            unchangeTraceScale = true;
            return 1f;
        }
        unchangeTraceScale = false;
        float hitPercent = hitCount * 100f / shootCount;
        return Mathf.Clamp(1f + (hitPercent - standardHitPercent) * 0.02f, 0f, 3f);
    }
}
