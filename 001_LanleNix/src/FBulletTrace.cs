using UnityEngine;

/// <summary>
/// The spread of a weapon's shots: a random offset around the aimed direction, growing with each
/// shot of a burst up to a maximum. A bot's spread is scaled by trajectRange, which its shoot
/// helper sets to keep it near its hit percent.
/// </summary>
public class FBulletTrace : MonoBehaviour
{
    [Tooltip("基础散布(每米偏移)")]
    public float baseSpread = 0.02f;
    [Tooltip("连射每发增加的散布")]
    public float burstSpread = 0.005f;
    [Tooltip("最大散布")]
    public float maxSpread = 0.1f;

    [HideInInspector]
    public float trajectRange = 1f;

    public Vector3 AdjustBulletTrace(Vector3 aimedDir, Vector3 originPoint, int burstNum, bool isBot, bool unchangeTraceScale)
    {
        Vector3 forward = aimedDir.normalized;
        float spread = Mathf.Min(baseSpread + burstSpread * Mathf.Max(0, burstNum - 1), maxSpread);
        if (isBot && !unchangeTraceScale)
        {
            spread *= trajectRange;
        }
        if (spread <= 0f || forward == Vector3.zero)
        {
            return aimedDir;
        }
        Vector3 side = Vector3.Cross(forward, Vector3.up);
        if (side.sqrMagnitude < 0.0001f)
        {
            side = Vector3.Cross(forward, Vector3.right);
        }
        side.Normalize();
        Vector3 up = Vector3.Cross(side, forward);
        Vector2 offset = Random.insideUnitCircle * spread;
        return (forward + side * offset.x + up * offset.y).normalized;
    }
}
