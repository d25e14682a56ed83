/*
 * Manages the pop-up notice panel shown before the login announcement. Start creates the panel and
 * pre-loads the user info, so ShowNoticePanel normally only has to call Show. The panel reports
 * back through notifications whose names match the handler methods. Whether the panel closes or
 * fails to initialise, the open flag is cleared, the notification center is cleaned and the
 * announcement opens next. If the user follows a link that jumps successfully, EndNoticePanel
 * detaches the close listener so the legacy panel's close does not run it later.
 */
using UnityEngine;

public class AmsNoticePanelMgr : MonoBehaviour
{
    public static AmsNoticePanelMgr Instance = null;

    com.tencent.tplay.ui.CPLNews plNews;

    void Start()
    {
       
        if (null == Instance)
        {
            Instance = this;
        }

        FFileLogger.Log("AmsNoticePanelMgr::Start()");

        // Building the panel at start lets ShowNoticePanel display it without waiting.
        InitNoticePanel();

	}

    public void AddObserver()
    {
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayPopNewsClose");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayPopNewsInitOk");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayPopNewsOpenUrl");
        com.tencent.tplay.comm.NotificationCenter.DefaultCenter().AddObserver(this, "OnTplayPopNewsInitFail");
    }


    public void ShowNoticePanel()
    {
        if (null != plNews)
        {
            FFileLogger.Log("AmsNoticePanelMgr::ShowNoticePanel()");
            plNews.Show();
        }
        else
        {

            // Retries building the panel when the first attempt left plNews unset.
            InitNoticePanel();

           // Unity's bool conversion treats a destroyed component as false, as well as a null one.
           if (plNews)
           {
               plNews.Show();
           }
           else
           {
               FFileLogger.LogError("AmsNoticePanelMgr::ShowNoticePanel() plNews is null");
           }           
        }
    }

    public void InitNoticePanel()
    {
        // Observers are added on every call, including the retry from ShowNoticePanel.
        AddObserver();

        FFileLogger.Log("AmsNoticePanelMgr::InitNoticePanel()");


        GameObject parentObj = GameObject.Find("_UICamera");

        if (null == parentObj)
        {
            FFileLogger.LogError("AmsNoticePanelMgr::ShowPanel() _UICamera is null");
        }

        // The panel is created only once and reused; user info is sent again on every call.
        if (null == plNews)
        {

            plNews = NGUITools.AddChild<com.tencent.tplay.ui.CPLNews>(parentObj);
            plNews.setParentGameObject(parentObj);
        }

        InitUserInfo();
    }

    //初始化登陆信息
    private void InitUserInfo()
    {
        LoginRetInfo loginfo = MSDKUserMgr.Instance.msdkLoginRet;

        if (loginfo == null)
        {
            FFileLogger.LogError("AmsNoticePanelMgr::InitUserInfo() m_loginfo is null");
            return;
        }


        string openid = loginfo.openid;
        string acctype = string.Empty;
        string areaid = string.Empty;
        cChnItem chnItem = FChannelManager.Instance.GetChnById(FChannelManager.Instance.CurSelectChannelId);
        string partition = string.Empty;//大区id
        if (null == chnItem)
        {
            FFileLogger.LogError("AmsNoticePanelMgr::InitUserInfo() chnItem is null, chnId:" + FChannelManager.Instance.CurSelectChannelId);
        }
        else
        {
            partition = chnItem.zoneId.ToString();
        }
         

        // Same mapping as the announcement dialog: Weixin gives "wx" and "2", any other platform
        // gives "qq" and "1".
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

        FFileLogger.Log("AmsNoticePanelMgr::InitUserInfo() ");
        FFileLogger.Log("openid:" + openid);
        FFileLogger.Log("acctype:" + acctype);
        FFileLogger.Log("areaid:" + areaid);
        FFileLogger.Log("partition:" + partition);
       
        // preInitUserInfo is used here, unlike the announcement dialog's InitUserInfo.
        plNews.preInitUserInfo(openid, "fenbevo", acctype, areaid, partition);
    }

    private void OnTplayPopNewsInitOk()
    {
        FFileLogger.Log("AmsNoticePanelMgr::OnTplayPopNewsInitOk() " );

        if (plNews != null)
        {
            plNews.setDepth(3700);
        }
    }

    private void OnTplayPopNewsInitFail()
    {
        FFileLogger.Log("AmsNoticePanelMgr::OnTplayPopNewsInitFail() "); 
        
        // The init-failure and close handlers share these three steps, so the announcement still
        // opens when the notice panel cannot load.
        com.tencent.tplay.comm.NotificationCenter.blPLNewsOpen = false;
        com.tencent.tplay.comm.NotificationCenter.Clean();
        OpenGongGaoPanel();
    }

    //关闭通知
    public void OnTplayPopNewsClose()
    {
        FFileLogger.Log("AmsNoticePanelMgr::OnTplayPopNewsClose() ");
       
        com.tencent.tplay.comm.NotificationCenter.blPLNewsOpen = false;
        com.tencent.tplay.comm.NotificationCenter.Clean();
        OpenGongGaoPanel();
    }

    private void OpenGongGaoPanel()
    {
        // The new path goes through AmsManager, which skips the announcement during review.
        if (AmsManager.isUseNewGongGao) 
        {
            AmsManager.Instance.ShowGongGaoDialog();
        }
        else
        {
            FFrontEndHUD.Instance.ActivePanel.ShowPanel(true);
            // EndNoticePanel runs when the legacy panel closes.
            FFrontEndHUD.Instance.ActivePanel.OnPanelCloseListener = EndNoticePanel;
        }
        
    }

    //打开URL通知
    public void OnTplayPopNewsOpenUrl(object data){

        com.tencent.tplay.comm.Notification notification = (com.tencent.tplay.comm.Notification)data;
        
        string url = (string)notification.data;
        FFileLogger.Log("CPLNewsDemo::OnTplayPopNewsOpenUrl() url:" + url);

        // Only a successful jump detaches the listener.
        if (FActiveUrlJumper.GotoUrl(url))
        {
            EndNoticePanel();
        }
    }

    private void EndNoticePanel()
    {
        if (null != FFrontEndHUD.Instance._activePanel)
        {
            //清除关闭回调事件 否则双人房间、多人房间回来后会继续调用
            FFrontEndHUD.Instance._activePanel.OnPanelCloseListener = null;
        }
    }

    public void DestroyComponent()
    {
        Destroy(this);
    }
}
