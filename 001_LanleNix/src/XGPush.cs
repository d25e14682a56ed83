using UnityEngine;
using System.Collections.Generic;
using LitJson;

/*-------------------------------------------------------------------单例--------------------------*/

public class XGPush: MonoBehaviour
{
	private AndroidJavaObject _androidProxy;
	
	
	private static XGPush g_XGPush = null;
	
	/// <summary>
	/// 构造Unity Push管理实例,并设置为不销毁,防止 Unity 收不到 Android &iOS 的通知
	/// </summary>
	void Start() 
	{
		//注意Gameobject的命名应与这里一致
		
		gameObject.name = "XGMessage";
		
		// 获得Android侧代理
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity proxy stays null off Android, so every native call below is skipped on
		// other platforms.
		_androidProxy = player.GetStatic<AndroidJavaObject>("currentActivity");	// 得到Unity的activity

		// export Instance
		g_XGPush = this;
		
		
		// registerXGPush
		bool isRegister = true; 
		bool isShowLog = false;
		// Only logs the two flags as 1 or 0; no native registration happens here.
		registerXGPush(isRegister, isShowLog);
		
		// Clear the notifications, 在程序启动的时候 清空通知栏
		xgClearLocalNotifications();
		
    }
	
	
	/// <summary>
	/// 设置该物体为不销毁物体,防止 Unity 收不到 Android&iOS 的通知
	/// </summary>
    void Awake()
	{
		DontDestroyOnLoad(this.gameObject);

		// If no Instance
		if (g_XGPush == null)
		{
			// Awake runs before Start, so the first awakened instance becomes the singleton even
			// before Start overwrites it with itself.
			g_XGPush = this;
		}
	}
	
	
	/// <summary>
	/// 对外提供Unity Push的管理实例
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static XGPush Instance
	{
		get
		{
			if (null == g_XGPush)
            {
				// Constructing a MonoBehaviour with new yields an object not attached to any
				// GameObject; the instance created in Awake is the one that receives messages.
				g_XGPush = new XGPush();
            }
			return g_XGPush;
		}
	}
	
	
	#region UnityMethod

	/*
		Unity SDK Method
	*/

	/// <summary>
	/// 获取遍历传入的string
	/// </summary>
	/// <param name="strRetCode">
	/// A <see cref="System.String"/>
	/// </param>
	public void messageSendFromXG(string strRetCode)
	{		
		// Called by name from native code, so the method name and the GameObject name set in Start
		// must stay as they are.
		FFileLogger.Log("messageSendFromXG:" + strRetCode);
		
		// Loop
		sendData(strRetCode);
	}
	
			
	/// <summary>
	/// 将 Android&iOS 传入的数据解析为键值对,并作为消息推送出去
	/// </summary>
	/// <param name="data">
	/// A <see cref="System.String"/>
	/// </param>
	private void sendData (string data)
    {
		
		
		// Clean the string
		data = data.Trim (new char[]{'{', '}'});
		// Parses by hand rather than as JSON: braces and quotes are stripped, then pairs are split
		// on ',' and ':'.
		data = data.Replace("\"", string.Empty);
		
		Dictionary<string, string> jsonDict = new Dictionary<string, string>();
		
		string[] sArray = data.Split(',');
		int lenOfArray = sArray.Length;
		string entry  = string.Empty;
		string[] pair;
		for (int i = 0; i < lenOfArray; i++)
		{
			entry = sArray[i];
			pair = entry.Split(':');
			// A value containing ':' or ',' is cut short, a pair without ':' is skipped,
			// and a repeated key keeps its last value.
			if (pair.Length < 2)
				continue;
			jsonDict[pair[0]] = pair[1];
		}
		
		MessagePushStr msg = new MessagePushStr(MessagePushType.XGPush, jsonDict); // 创建遍历传入的 数据
		
		MessagePushCenter.Instance.pushMessage(msg);		// 推送新消息
		
		jsonDict = null;									// clean
		msg 	 = null;									// clean
	}
	
	#endregion	
		
		
	#region AndroidMethod

	/*
		Android Method
	*/

	/// <summary>
	/// 注册XG平台的各种API参数
	/// </summary>
	/// <param name="isRegister">
	/// A <see cref="System.Boolean"/>
	/// </param>
	/// <param name="isShowLog">
	/// A <see cref="System.Boolean"/>
	/// </param>
	public void registerXGPush( bool isRegister, bool isShowLog)
	{

			int _isRegister = isRegister ? 1 : 0;
			int _isShowLog 	= isShowLog  ? 1 : 0;
			Debug.Log("_isRegister=" + _isRegister + " " + "_isShowLog=" + _isShowLog);
	}

	
	/// <summary>
	/// 发送本地通知系统消息
	/// </summary>
	/// <param name="localMessage">
	/// A <see cref="XgLocalMessage"/>
	/// </param>
	public void xgLocalNotification(XgLocalMessage localMessage)
	{
		if (_androidProxy != null)
		{
			string localMessageStr 	= LocalMessageToJson(localMessage);
			// The message is passed to the activity as one JSON string built by LitJson from the
			// message's public members.
			_androidProxy.Call("XGLocalNotification", new object[] { localMessageStr });
		}
	}
	
	public string LocalMessageToJson(XgLocalMessage localMessage)
	{
		return LitJson.JsonMapper.ToJson(localMessage);
	}
	
	/// <summary>
	/// 清除本地所有通知,在Android&iOS进程打开时调用
	/// </summary>
	public void xgClearLocalNotifications()
	{
		if (_androidProxy != null)
		{
			_androidProxy.Call("XGClearLocalNotifications");
		}
	}
		
	#endregion	
		
	
}
