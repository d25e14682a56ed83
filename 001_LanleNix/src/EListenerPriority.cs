/*
 * Listener priority levels offset from zero: POP_UP at 50, TOUCH_MASK at 100.
 */
using UnityEngine;

public class EListenerPriority
{
    public const int COMMON = 0;//最低

    public const int POP_UP = COMMON + 50;//通用弹出框

    public const int TOUCH_MASK = COMMON + 100;//触控遮罩
}
