/*
 * Holds the game's static localization and feature settings, and decides per game mode whether
 * login or payment is allowed on the current device. getIsAllowed reads emulator_controller_level,
 * classifies the device once through GBuildInfo.checkDevice and caches a verdict for every mode.
 * bannerName picks a recharge banner from the player's VIP level, and showEmulatorForbidden shows
 * the refusal tip. Other classes read these static fields directly.
 */
using UnityEngine;
public class GMSDKLocalization : MonoBehaviour {
    // packageName: com.ak47.tw.ydzz.cy.GZMW.apk
	public static CalsariaLocale locale = CalsariaLocale.Taiwan;
    public static string app_id = "YOUR_APP_ID";
    public static string app_sdk_key_sandbox = "YOUR_APP_SDK_KEY_SANDBOX";
    public static string push_app_key_sandbox = "YOUR_PUSH_APP_KEY_SANDBOX";
    public static string app_sdk_key_production = "YOUR_APP_SDK_KEY_PRODUCTION";
    public static string push_app_key_production = "YOUR_PUSH_APP_KEY_PRODUCTION";
	public static string facebook_object_id = "YOUR_FACEBOOK_OBJECT_ID"; // 粘贴FacebookObjectId到这里。

	public static string PAYMENT_PRODUCT_ID_PRE = "ak47tw.diamond.";
	public static bool SWITCHING_TOPUP_BANNERS = false; // 是否开启根据Vip等级切换运营banner
	public static bool TOP_RANKING_INFO = false; // 是否开启玩家头像点击排名信息
	public static bool GAS_ONLY_LOGIN = false; // 是否开启使用游戏内加密SDK登录, 关闭请使用CDN配置。

	public static string CDN_Url_AOS = "http://cdn.game.example/ak47tw/aos/"; // Android CDN 默认路径
	public static string CDN_Url_IOS = "http://cdn.game.example/ak47tw/ios/"; // iOS CDN 默认路径

	public static uint TSS_GAME_ID = 0; // 主要用于上报崩溃, 一定要设置对!
	public static string TSS_Appid_GC = "YOUR_TSS_APPID_GC"; // 主要用于上报崩溃, 一定要设置对!
	public static string TSS_Appid_BT = "YOUR_TSS_APPID_BT"; // 主要用于上报崩溃, 一定要设置对!
	public static string TSS_Appid_FB = "YOUR_TSS_APPID_FB"; // 主要用于上报崩溃, 一定要设置对!
	public static string TSS_Appid_Guest = "YOUR_TSS_APPID_GUEST"; // 主要用于上报崩溃, 一定要设置对!

	public static string AppName = "雷霆突擊"; // 需要跟cdn里的文字相符
	public static string MSG_ANDROID_PAYMENT_CLOSED = "暫未開放"; // 汎用支付关闭对应的报错提示
	public static string TXT_COPY_SUCCESS = "複製成功"; // Copy成功的Hint
	public static string TXT_VIRTUAL_ITEM_EXCHANGE = "虛寶兌換"; // 虚拟兑换码
	public static string TXT_SHARE_SUCCESS = "分享成功"; // 分享成功Hint
	public static string TXT_EMULATOR_FORBID = "雷霆突擊不支援模擬器，請使用手機遊玩，謝謝!"; // 关闭屏蔽模拟器的登录和支付的Hint

	/* 模拟器屏蔽设置
	 0: 不屏蔽
	 1: 模拟器不可登录/支付
	 2: 设备不可登录/支付
	 允许的Key
	 <LOGIN>
	 PVP_NVN = 0, // 暂时没有使用
	 PVP_FREE,    // 自由匹配模式
	 CHALLENGE_CLASSIC, // 挑战赛经典模式
	 CHALLENGE_BOUNTY,  // 挑战赛赏金模式
	 CO_OP,             // 合作模式
	 MISSION,           // 任务挑战
	 LOGIN,             // 进入游戏启动的登录回调
	*/
	public static int[] emulator_controller_level = new int[] {
			0, // PVP_NVN
			0, // PVP_FREE
			0, // CHALLENGE_CLASSIC
			0, // CHALLENGE_BOUNTY
			0, // CO_OP
			0, // MISSION
			2  // LOGIN
		};
	// 防止程序启动时检查登入时无法赋值, 先设置情况如下，启动时再检查
	private static int[] _isAllowed = new int[] {-1, -1, -1, -1, -1, -1, -1};

	/// <summary>
	/// The first uncached query classifies the device once and fills verdicts for all seven modes:
	/// level 0 allows, level 1 blocks only an Emulator, level 2 allows only a Device, and any other
	/// level blocks. With the table above, LOGIN (level 2) is false unless checkDevice returns
	/// Device, while the other modes are true. Cached verdicts are never recomputed, so table
	/// changes after the first call have no effect.
	/// </summary>
	public static bool getIsAllowed(mode_type type)
	{
		// 使用缓存
		if (_isAllowed[(int)type] != -1) {
			return _isAllowed[(int)type] == 1;
		}
		JudgeType judgeType = GBuildInfo.checkDevice();
		for (int i = 0; i < _isAllowed.Length; i++) 
		{
			switch (emulator_controller_level [i]) 
			{
				case 0:
					_isAllowed[i] = 1;
				break;
				case 1:
					if (judgeType != JudgeType.Emulator) {
						_isAllowed[i] = 1;
					} else {
						_isAllowed[i] = 0;
					} 
				break;
				case 2:
					if (judgeType != JudgeType.Device) {
						_isAllowed[i] = 0;
					} else {
						_isAllowed[i] = 1;
					}
				break;
				default:
					_isAllowed[i] = 0;
				break;
			}
		}
		return _isAllowed[(int)type] == 1;
	}

	/// <summary>
	/// These values index both emulator_controller_level and _isAllowed, so their order and count
	/// must stay in step with those arrays.
	/// </summary>
	public enum mode_type {
		PVP_NVN, // 暂时没有使用
		PVP_FREE,    // 自由匹配模式
		CHALLENGE_CLASSIC, // 挑战赛经典模式
		CHALLENGE_BOUNTY,  // 挑战赛赏金模式
		CO_OP,             // 合作模式
		MISSION ,           // 任务挑战
		LOGIN, // 进入游戏启动的登录回调
	};

	/// <summary>
	/// VIP levels 0 to 14 map to RechargeVipAD01 through RechargeVipAD15 (level plus one, two
	/// digits), and other levels keep origin. If vipcfg has no record for the next level, the
	/// result becomes RechargeVipAD0_Max; with no level 6 record, a VIP 5 player gets the Max
	/// banner instead of AD06.
	/// </summary>
	public static string bannerName(string origin)
    {
		string ret = origin;
        int vipid = FGlobalPlayerData.Instance.VipLevel;       
		switch(vipid)
		{
			case 0:
				ret = "RechargeVipAD01";
				break;
			case 1:
				ret = "RechargeVipAD02";
				break;
			case 2:
				ret = "RechargeVipAD03";
				break;
			case 3:
				ret = "RechargeVipAD04";
				break;
			case 4:
				ret = "RechargeVipAD05";
				break;
			case 5:
				ret = "RechargeVipAD06";
				break;
			case 6:
				ret = "RechargeVipAD07";
				break;
			case 7:
				ret = "RechargeVipAD08";
				break;
			case 8:
				ret = "RechargeVipAD09";
				break;
			case 9:
				ret = "RechargeVipAD10";
				break;
			case 10:
				ret = "RechargeVipAD11";
				break;
			case 11:
				ret = "RechargeVipAD12";
				break;
			case 12:
				ret = "RechargeVipAD13";
				break;
			case 13:
				ret = "RechargeVipAD14";
				break;
			case 14:
				ret = "RechargeVipAD15";
				break;
			default:
				break;
		}

		if (null==FTableMgr.Instance.vipcfg.FindRecord(vipid+1))
			ret = "RechargeVipAD0_Max";

		return ret;
	}

	/// <summary>
	/// Shows TXT_EMULATOR_FORBID as a tip with timer 2 at offset zero.
	/// </summary>
	public static void showEmulatorForbidden(){
		PopMsgCfg msgCfg = new PopMsgCfg ();
		msgCfg.content = TXT_EMULATOR_FORBID;
		msgCfg.type = POPMSG_TYPE.TIPS;
		msgCfg.timer = 2;
		FPopMsgMgr.Instance.popTips.Show (msgCfg, 0f, 0f);
	}
}
