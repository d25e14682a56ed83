/*
 * Lists the integer result codes for the audio/video SDK as public static fields. Zero means
 * success and every other code is negative. The fields are static ints rather than constants, so
 * they cannot be used as switch case labels and must be compared with if tests.
 */
using UnityEngine;

/// <summary>
/// Being internal, the class is visible only inside its own assembly.
/// </summary>
internal class QAVErrType
{
    // 控制台显示使用的错误码
    public static int AV_ERROR_OK = 0;

    /// <summary>
    /// The codes fall into groups: -1 to -15, a block starting at -100 and going down to -120, then
    /// -150 and -200.
    /// </summary>
    public static int AV_ERROR_FAILED = -1;           // 一般错误
    public static int AV_ERROR_KEY_EXPIRED = -8;       // 用户身份凭证过期
    public static int AV_ERROR_ROOM_NOT_FOUND = -10;   // 房间不存在
    public static int AV_ERROR_ENDPOINT_NOT_FOUND = -11;   // 用户不存在
    public static int AV_ERROR_KEY_INVALID = -12;       // 用户身份凭证无效

    /// <summary>
    /// This value is negative like the failures even though it only reports an unchanged member
    /// list, so callers cannot treat every non-zero code as a failure.
    /// </summary>
    public static int AV_ERROR_ENDPOINT_LIST_UPTODATE = -15;                   // 成员无更新
    public static int AV_ERROR_PENDING = -100;      // 异步操作，未决态
    public static int AV_ERROR_BUSY = -101;                   // 系统忙，请稍后再试
    public static int AV_ERROR_ALREADY_EXISTS = -103;               // 资源已存在，比如尝试启动已经启动中的context
    public static int AV_ERROR_INVALID_ARGUMENT = -104;        // 参数错误
    public static int AV_ERROR_INVALID_HANDLE = -105;          // 空指针，未初始化的类
    public static int AV_ERROR_NOT_FOUND = -106;      // 资源未找到
    public static int AV_ERROR_TIMED_OUT = -107;   // 超时
    public static int AV_ERROR_CONTEXT_NOT_STARTED = -110;    // context未启动，一般是未执行AVContext::Start，或者调用StopContext前没有先执行AVContext::Start
    public static int AV_ERROR_NOT_IMPLEMENTED = -111;    // 不支持的功能，比如希望使用语音功能的时候却没有初始化语音类
    public static int AV_ERROR_INSUFFICIENT_RESOURCES = -112;         // 缺少资源，如设备被其他应用程序占用
    public static int AV_ERROR_OUT_OF_MEMORY = -113;    // 内存不足，目前并没有实现
    public static int AV_ERROR_NOT_SUPPORTED = -114;   // stream type not support，该错误已不再使用，当多路流支持性有变化的时候会有新的错误码
    public static int AV_ERROR_ENTER_BAN = -115;   // 上麦被禁止，管理员在修改personlist时将reject_byself设为true或者admin时将自身可主动上麦的权限关闭
    public static int AV_ERROR_ENTER_VIDEO_FULL = -116;   // 没有空的视频资源

    public static int AV_ERROR_INTERFACE_SERVER_NOT_EXIST = -117;
    public static int AV_ERROR_OPERATION_IN_PROGRESS = -118;   // 操作正在执行时，再次执行相同操作时返回该错误

    public static int AV_ERROR_INVALID_ROOM = -119;   // 在使用房间号进房的时候不被允许的room角色的时候就会返回这个错误，该判断由服务器接口完成

    public static int AV_ERROR_INITSDKFAIL = -120;   // 进行初始化操作失败
    public static int AV_ERROR_SERVER_KICK_OUT = -150;   // 服务器请求本终端退出当前音视频房间
    public static int AV_ERROR_DEVICE_START_FAILED = -200;   // 设备启动失败
};
