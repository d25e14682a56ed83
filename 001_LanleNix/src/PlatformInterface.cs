/// <summary>
/// Platform codes are grouped by thousands: QQ_ from 1000, WX_ from 2000, authorisation from 3001,
/// Guest_ from 4001. Client-side failures are negative.
/// </summary>
public enum CallbackFlag
{
    //成功
    Success = 0,

    //QQ相关的错误码
    QQ_NoAcessToken = 1000,     //access token 为空
    QQ_UserCancel   = 1001,     //用户主动取消登录
    QQ_LoginFail    = 1002,   //登录失败
    QQ_NetworkErr   = 1003,   //网络异常,超时
    QQ_NotInstall   = 1004,   //手机未安装QQ
    QQ_NotSupportApi= 1005,      //手机QQ版本太低不支持
    QQ_AccessTokenExpired = 1006,   //验证accesstoken过期
    QQ_PayTokenExpired = 1007,  //pay token过期

    //微信相关的错误码
    WX_NotInstall               = 2000,   //手机未安装微信
    WX_NotSupportApi            = 2001,   //手机微信版本太低不支持
    WX_UserCancel               = 2002,   //用户取消
    WX_UserDeny                 = 2003,   //用户拒绝授权
    WX_LoginFail                = 2004,   //登录失败
    /// <summary>
    /// A success result with a nonzero code, so a "!= Success" check counts it as a failure.
    /// </summary>
    WX_RefreshTokenSucc         = 2005,   //微信access refresh token成功
    WX_RefreshTokenFail         = 2006,   //微信access refresh token失败
    WX_AccessTokenExpired       = 2007,   //验证accesstoken过期
    WX_RefreshTokenExpired      = 2008,   //微信access refresh token本身过期
    //授权返回的错误码
    NeedLogin                   = 3001,
    UrlLogin                    = 3002,
    NeedSelectAccount           = 3003,
    AccountRefreshed            = 3004,

	//客户端游戏内部错误码，与平台无关
	Guest_AccessTokenInvalid	= 4001,	//游客账号本地验证失败，可能是帐号被更改
	Guest_LoginFailed			= 4002,	//游客登录失败，原因未知
	Guest_RegisterFailed		= 4003,	//游客账号注册失败，应该弹出对话框提示重新创建帐号
	
    /// <summary>
    /// Negative codes sit below Success, so a "&gt; 0" failure test misses them.
    /// </summary>
    Error           = -1,
	LocalInvalid	= -2,
	NotInWhiteList	= -3,
	
	LbsNeedOpenLocationService	= -4,
	LbsLocateFail				= -5,
    CALLBACK_SUCCESS = Success,
    CALLBACK_ERROR = Error,
    CALLBACK_CANCEL = -6,
    NoRecord = -7,
    QQ_AccessTokenInvalid = 1008,
    QQ_TokenInvalid = 1009,
    WX_RefreshTokenTokenExpired = WX_RefreshTokenExpired,
};

public enum ELoginType
{
    Connect_Login = 0,
    Connect_ReLogin,
    Connect_ReLogin_MainUI,
}
