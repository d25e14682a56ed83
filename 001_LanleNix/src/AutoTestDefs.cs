/*
 * Defines two uint event keys, 7501 and 7502, the second computed as the first plus one.
 */
using UnityEngine;

public class AutoTestDefs
{
    public const uint AutoTest_NeedMSDKLogin = 7501;   // 等待MSDK登陆事件
    public const uint AutoTest_NeedLoginSvr = AutoTest_NeedMSDKLogin + 1;   // 等待服务器登陆事件
    
}
