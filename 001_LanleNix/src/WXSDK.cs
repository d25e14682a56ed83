/*
 * Enums with no logic: eFlag result codes, multi-talk error types, platforms, share tags, message
 * types and share jump operations. eFlag sorts its codes into numeric bands. Besides 0 and -1
 * there are runs in the 2000s, 6000s and 7000s, so a raw int can be placed in its band by range
 * alone.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using System.Reflection.Emit;
using System.Linq.Expressions;

public enum eFlag
{
    eFlag_Error                               = -1,
    eFlag_Succ                              = 0,    // 成功完成操作

    eFlag_BT_NotInstall = 2000, // 没有安装微信或微信版本不支持

    eFlag_BT_NotSupportApi = 2001, // 当前微信版本不支持相关api或接口

    eFlag_BT_UserCancel = 2002, // 操作被用户取消

    eFlag_BT_UserDeny = 2003, // 授权被用户拒绝

    eFlag_BT_LoginFail = 2004, // 登录失败

    eFlag_BT_RefreshTokenSucc = 2005, // 刷新token成功，可以重试点击等操作

    eFlag_BT_RefreshTokenFail = 2006, // 刷新token失败

    eFlag_BT_AccessTokenExpired = 2007, // access_token过期

    eFlag_BT_NetworkError = 2008, // 网络错误

    eFlag_BT_AuthTokenExchangeFail = 2009, // 第三方云服务解析不了相关token，通知第三方云服务刷新，再重试登录

    eFlag_BT_ServerConnectionFail = 2010, // 用于闭环的接口无法连接到微信服务器

    eFlag_BT_ResultRetrieveFailed = 2011, // 处理操作结果数据失败

    eFlag_BT_ErrorParams = 2012, // 传入参数错误

    eFlag_BT_CannotStartActivity = 2013, // 微信客户端无法打开

    eFlag_BT_RequestIdMismatch = 2014, // 返回的支付结果中的requestId和请求不匹配

    eFlag_BT_TokenInspectionFailed = 2015, // 无效的token，再次登录一次
    eFlag_BT_SessionNotInitialized = 2016, // SDK未初始化或调用API时还没有初始化完成

    /// <summary>
    /// Numbering jumps from 2016 to 2102 and then to 2201, so these do not continue the consecutive
    /// run above.
    /// </summary>
    eFlag_BT_BatchSizeExceeded = 2102,
    eFlag_BT_BindFail = 2201,
    eFlag_BT_GuestAccountInvalid = 2202,

    /// <summary>
    /// 6001 to 6006 are consecutive, so their numeric order is the same as their listed order.
    /// </summary>
    eFlag_BT_AndroidTransactionStatus_Created = 6001, // 已生成，初始状态(必须先生成transaction)

    eFlag_BT_AndroidTransactionStatus_Opening = 6002, // 正在拉起微信

    eFlag_BT_AndroidTransactionStatus_Opened = 6003, // 已成功拉起微信

    eFlag_BT_AndroidTransactionStatus_Processed = 6004, // 异常回调已被处理（比如参数检查阶段的异常已经回调到微信侧了）

    eFlag_BT_AndroidTransactionStatus_Closed = 6005, // 结束状态（调用了transactionHandler之后，这个transaction生命周期就结束了）

    eFlag_BT_AndroidTransactionStatus_Closed_With_Error = 6006, // 异常结束状态（调用了transactionHandler之后，这个transaction生命周期就结束了）

    /// <summary>
    /// 7000 opens this band as its no-error code, while 7999 sits apart from the consecutive 7001
    /// to 7009.
    /// </summary>
    eFlag_BT_AndroidPayment_NoError = 7000, // 支付成功
    eFlag_BT_AndroidPayment_CannotStartActivity = 7001, // 没安装客户端或微信版本过低
    eFlag_BT_AndroidPayment_RequestIdMismatch = 7002, // 返回的支付结果中的requestId和请求不匹配
    eFlag_BT_AndroidPayment_UserCancelled = 7003, // 用户取消支付
    eFlag_BT_AndroidPayment_InvalidResponseFromServer = 7004, // 刷新token获取的response和调用createMethod生成的response不匹配 
    eFlag_BT_AndroidPayment_NetworkConnectionException = 7005, // 网络连接异常
    eFlag_BT_AndroidPayment_CannotRetrieveResultFromBundle = 7006, // 支付后月返回的result无法解析
    eFlag_BT_AndroidPayment_ErrorParams = 7007,  // 传入参数错误
    eFlag_BT_AndroidPayment_ErrorScope = 7008,  // 错误认证scope
    eFlag_BT_AndroidPayment_ErrorToken = 7009,  // 不合法的token
    eFlag_BT_AndroidPayment_GeneralError = 7999, // 客户端成功调用支付，但是情况不明
}

/// <summary>
/// Members take implicit values from 0, so Success is 0 and AudioPermissonDenied is 6.
/// </summary>
internal enum WXCMultiTalkErrType
{
    WXCMultiTalkErrTypeSuccess,
    WXCMultiTalkErrTypeAuthFailed,
    WXCMultiTalkErrTypeEnterFailed,
    WXCMultiTalkErrTypeEngineFailed,
    WXCMultiTalkErrTypeDeviceFailed,
    WXCMultiTalkErrTypeTalkingFailed,
    WXCMultiTalkErrTypeAudioPermissonDenied,
}

/// <summary>
/// None is 0, so a default-initialized field of this type reads as ePlatform_None.
/// </summary>
public enum ePlatform
{
    ePlatform_None = 0,

    ePlatform_GC = 1,

    ePlatform_BT = 2,

    ePlatform_FB = 3,

    ePlatform_Guest = 4,
}

/// <summary>
/// Implicit values run from Invite at 0 to SendHeart at 8.
/// </summary>
public enum WXMsgTag
{
    Invite,
    ShareHighScoreToCircle,   //分享最高战绩到朋友圈
    ShareBestScoreToCircle,   //分享最高评分到朋友圈
    ShareCrownToCircle,    //分享皇冠等级到朋友圈
    ShareHighScoreToFriend,   //分享最高战绩给朋友
    ShareBestScoreToFriend,   //分享最高评分给朋友
    ShareCrownToFriend,    //分享皇冠等级给朋友
    ShowOff,               //分享给朋友展示自己的游戏情况
    SendHeart
}

public enum WXMsgType
{
    /// <summary>
    /// Implicit values: Text 0, Image 1, Link 2, Video 3.
    /// </summary>
    Text, Image, Link, Video,
}

public enum WXShareMsgOper
{
    WECHAT_SNS_JUMP_URL = 0,  // 跳转URL
    WECHAT_SNS_JUMP_APP = 1,  // 调用微信APP     
    /// <summary>
    /// Value 2 is skipped, so casting 2 to this type yields a value with no name.
    /// </summary>
    WECHAT_SNS_JUMP_SHOWRANK = 3, //弹出微信好友排行榜
}
