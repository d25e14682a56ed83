/*
 * Integer priority levels; DATAPOOL sits 999 above COMMON, the zero base.
 */
using UnityEngine;

public class EDispatcherPriority
{
    public const int COMMON = 0;//最低

    public const int DATAPOOL = COMMON + 999;//数据池
}
