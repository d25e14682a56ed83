/// <summary>
/// Key strings for the SDK's JSON. GMSDKUserInfo reads gender, openID, nickName and iconURL through
/// them, so changing a value changes what is matched.
/// </summary>
public class eKey
{
	// 通用
	public static readonly string flag = "flag";					// 操作是否成功 时 是
	public static readonly string platform = "platform";			// 平台				是
	public static readonly string openID = "openID";				// openId			是
	/// <summary>
	/// The field is accessToken, but the key is "token", the same as LoginResoult.token in
	/// GMSDKHelper.
	/// </summary>
	public static readonly string accessToken = "token";			// 授权码			是
	public static readonly string expiration = "expiration";	// // token到期时间	是
	public static readonly string desc = "desc";						// 描述				否
	public static readonly string status = "status";					// 状态码			是
	public static readonly string source = "source";					// 产品id			是, 手动分享不用
	
	// 用户信息
	public static readonly string nickName = "nickName";			// 昵称 2.0
	public static readonly string iconURL = "iconURL";				// 头像 2.0
	public static readonly string gender = "gender";				// 性别 2.0
	
	// AppStore Purchase
	public static readonly string productID = "productID";		// 商品ID			是
	public static readonly string transactionID = "transactionID";		// 交易ID		是
	
	// 购买
	public static readonly string pointAmount = "pointAmount"; 	//购买必须参数		是
	public static readonly string roleID = "roleID";				// 角色ID			是
	public static readonly string serverID = "serverID";			// 区id				是
	public static readonly string quantity = "quantity";			// 购买数量			是
	
	// GGLogin 模块中的定值
	public static readonly string varItem = "varItem";//当前购买后的虚拟货币总量  2.2新增
	
	// 购买完成弹分享
	public static readonly string ids = "ids"; 					// json格式的产品商品ids 	是
	
	// 分享
	public static readonly string dec = "dec";					// 分享描述				   	否
	public static readonly string info = "info";					// 分享的结果信息
	public static readonly string purchaseRetFlag = "purchaseRetFlag";			// 购买返回结果 标识  2.4新增: false--支付错误, true--购买成功
	public static readonly string method = "method";            // metho 回调中对应对的method
	
	// 手机信息
	public static readonly string calsaria = "calsaria";
	public static readonly string product = "product";
	public static readonly string module = "module";
	public static readonly string manufacturer = "manufacturer";
	public static readonly string brand = "brand";
	public static readonly string device = "device";
	public static readonly string hardWare = "hardWare";
	public static readonly string serial = "serial";
	public static readonly string wifiMac = "wifiMac";
	public static readonly string networkOperator = "networkOperator";
	public static readonly string imei = "imei";
	public static readonly string xyPattern = "xyPattern";
	
	public static readonly string rootCheck1 = "GRootCheck1";
	public static readonly string rootCheck2 = "GRootCheck2";
	public static readonly string rootCheck3 = "GRootCheck3";
}
