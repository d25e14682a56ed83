using System.Collections.Generic;

/// <summary>
/// The payload of the buff events: which buff, from whom, on which targets (pawns or weapons)
/// and how strong.
/// </summary>
public class BuffDataMsg
{
    public int buffID;
    public int buffTargetType;
    public object source;
    public object triggerTarget;
    public float dataChange;
    public bool bNetBuff;
    public List<object> targetList = new List<object>();
}
