/*
 * Serializable records: one animator parameter setting, and a rocket launch phase holding such
 * settings and a duration.
 */
using System;

[Serializable]
public class AnimaPropertyData
{
    public string propertyName;
    public AnimPropertyType propertyType = 0;
    public bool boolValue;
    public int intValue;
}
[Serializable]
public class PhaseData
{
    public LaunchRocketPhase phase = 0;
    public AnimaPropertyData[] animProperties;
    public float phaseDuration = 1.0f;
}
