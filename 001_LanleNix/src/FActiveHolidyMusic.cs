using UnityEngine;

/// <summary>
/// 假日经典，3.8号模式永久解锁
/// </summary>
public class FActiveHolidyMusic : FIDIPActiveBase
{
    public FActiveHolidyMusic()
    { }
}
