/*
 * Shows the login announcement dialog and answers the notifications it sends back.
 * ShowGongGaoPanel registers this component for four named notifications, creates the dialog under
 * "_UICamera", and passes it the player's login and zone details. The dialog then reports back
 * through the handler methods whose names match those notification names. When the dialog closes,
 * the handler drops the dialog, clears the notification center, unloads unused assets and fires
 * the resource-version event. Instance is set in Start, so ShowGongGaoPanel must not be reached
 * through Instance before that runs.
 */
using UnityEngine;

public class AmsGongGaoMgr : MonoBehaviour {

    public static AmsGongGaoMgr Instance = null;

    private com.tencent.tplay.ui.CNewsDialog newsDialog;

	void Start () {
        // Only the first component to start becomes Instance; later ones leave it unchanged.
        if (null == Instance)
        {
            Instance = this;
        }
        
	}

    //添加观察者 排除冲突的观察者
    private void AddObserver()
    {
        // The strings must match the handler method names below, otherwise a notification has no
        // handler here.
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsClose");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayOpenUrl");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsTabSwitch");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayNewsInitOk");
    }

    //登陆公告界面
    public void ShowGongGaoPanel()
    {

        // Observers are registered again on every call, not once.
        AddObserver();

        FFileLogger.Log("AmsGongGaoMgr::ShowGongGaoPanel()");

        GameObject parentObj = GameObject.Find("_UICamera");

        if (null == parentObj)
        {
            FFileLogger.LogError("AmsGongGaoMgr::ShowGongGaoPanel() _UICamera is null");
        }

        // A new dialog is created on every call and replaces any earlier reference.
        newsDialog = NGUITools.AddChild<com.tencent.tplay.ui.CNewsDialog>(parentObj);
        newsDialog.setParentGameObject(parentObj);

        //初始化公告面板
        LoginRetInfo loginfo = MSDKUserMgr.Instance.msdkLoginRet;

        if (loginfo == null)
        {
            FFileLogger.LogError("AmsGongGaoMgr::ShowGongGaoPanel() m_loginfo is null");
            // The dialog already exists at this point but never receives user info.
            return;
        }


        string openid = loginfo.openid;
        string acctype = string.Empty;
        string areaid = string.Empty;
        cChnItem chnItem = FChannelManager.Instance.GetChnById(FChannelManager.Instance.CurSelectChannelId);
        string partition = string.Empty;//大区id
        // If the channel lookup fails, partition stays empty and the dialog is still initialised.
        if (null == chnItem)
        {
            FFileLogger.LogError("AmsGongGaoMgr::ShowGongGaoPanel() chnItem is null, chnId:" + FChannelManager.Instance.CurSelectChannelId);
        }
        else
        {
            partition = chnItem.zoneId.ToString();
        }
         

        // Weixin logins send "wx" with area "2"; every other platform sends "qq" with area "1".
        // Example: a QQ login whose channel has zoneId 5 sends "qq", "1", "5".
        if (loginfo.platform == PlatformType.Weixin)
        {
            acctype = "wx";
            areaid = "2";
        }
        else
        {
            acctype = "qq";
            areaid = "1";
        }

        FFileLogger.Log("AmsGongGaoMgr::ShowGongGaoPanel() ");
        FFileLogger.Log("openid:" + openid);
        FFileLogger.Log("acctype:" + acctype);
        FFileLogger.Log("areaid:" + areaid);
        FFileLogger.Log("partition:" + partition);
       
        
        newsDialog.InitUserInfo(openid, "fenbevo", acctype, areaid, partition);
    }

    //关闭公告界面
    public void CloseGongGaoPanel()
    {
        FFileLogger.Log("AmsGongGaoMgr::CloseGongGaoPanel() ");
        if (newsDialog != null)
        {
            // The reference is kept after closing here, unlike in OnTplayNewsClose, which sets it
            // to null.
            newsDialog.OnTplayNewsClose();
            com.tencent.tplay.comm.NotificationCenter.Clean();
        }
    }

    //关闭公告界面通知
    public void OnTplayNewsClose()
    {
        FFileLogger.Log("AmsGongGaoMgr::OnTplayNewsClose() "); 
            
        if (newsDialog != null)
        {
            newsDialog.OnTplayNewsClose();
            newsDialog = null;
        }
        
        com.tencent.tplay.comm.NotificationCenter.Clean();
        Resources.UnloadUnusedAssets();

        // Fired synchronously after cleanup, so listeners run before this method returns.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.FireBeforeUpdateResourceVersion, null, null);


    }

    //打开URL通知
    public void OnTplayOpenUrl(object data)
    {
        // Throws InvalidCastException if data is not a Notification or its payload is not a
        // string.
        com.tencent.tplay.comm.Notification notification = (com.tencent.tplay.comm.Notification)data;
        string url = (string)notification.data;
        FFileLogger.Log("AmsGongGaoMgr::OnTplayOpenUrl() url:" + url);

        // The panel closes only when the jump reports success.
        if (FActiveUrlJumper.GotoUrl(url))
        {
            CloseGongGaoPanel();
        }
    }

    //Tab切换通知
    public void OnTplayNewsTabSwitch(object data)
    {
        com.tencent.tplay.comm.Notification notification = (com.tencent.tplay.comm.Notification)data;
        string tabId = (string)notification.data;
        FFileLogger.Log("AmsGongGaoMgr::OnTplayNewsTabSwitch() " + tabId);
    }

    //OnTplayNewsInitOk通知
    private void OnTplayNewsInitOk()
    {
        FFileLogger.Log("AmsGongGaoMgr::OnTplayNewsInitOk() ");
        
        if (newsDialog != null)
        {
            // The depth is applied only after the dialog reports that initialisation succeeded.
            newsDialog.setDepth(3700);
        }
    }

    public void DestroyComponent()
    {
        // Removes only this component, not its GameObject.
        Destroy(this);
    }
    

}
