/*
 * Holds the channel list and the two lists derived from it for the login screen. channelList is
 * filled either from TCL directory data by InitChnListFromTcl, or from a JSON file fetched over
 * the network. That coroutine reports back through the stored callback on both its error and its
 * parse paths. SetChannelList must then run before the panels read anything: it marks channels
 * where the device has a role, rebuilds the ten-per-group tab list and the my-channels list, and
 * settles the starting selection. Lookups by id, default flag or position scan channelList
 * linearly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;


/// <summary>
/// 本类主要对channL列表进行处理，供FChannelPanel和FChannelDetailPanel读取，对列表进行填充、更新
/// </summary>
public class FChannelManager : MonoBehaviour
{
    /// <summary>
    /// The instance is whatever component FGameRoot holds, not one this class registers itself.
    /// </summary>
    public static FChannelManager Instance { get { return FGameRoot.Instance.channelManager; } }

    /// <summary>
    /// Channels per group tab. FChannelDetailPanel.RefreshChannels pages by the literal 10, so
    /// group labels and pages line up only while this stays 10.
    /// </summary>
    public const int CHN_NUM_PER_GROUP = 10;
    public GetChnFromJsonCallbackDelegate onGetChnFromJsonCallback;

    //tcl中的channel列表
    public List<TCLSChannel> TCLChannelList = new List<TCLSChannel>();
  
    public List<cChnItem> channelList = new List<cChnItem>();//根据type和TCLChannelList的state映射而来
    public List<cchnGroup> chnGroupList = new List<cchnGroup>();//每个组的menu列表
    public List<cChnItem> myChannelList = new List<cChnItem>();//用来存储我的服务器列表


    /// <summary>
    /// Channel the player has picked: FChnItem clicks and the start button write it, and the detail
    /// panel's Close reads it.
    /// </summary>
    uint curSelectChannelId;
    public uint CurSelectChannelId
    {
        get { return curSelectChannelId; }
        set { curSelectChannelId = value; }
    }

    /// <summary>
    /// Number of group tabs, computed by UpdateChnGroupList; it is also the id of the group
    /// covering the end of channelList.
    /// </summary>
    int maxChannelGroupId;
    public int MaxChannelGroupId
    {
        get { return maxChannelGroupId; }
    }

    public void SetChannelList()
    {
        // Starts from the last login; the zone fallback below applies only when this is 0.
        curSelectChannelId = FGlobalMiscData.LastLoginId;

        // Order matters: CheckExistRole sets roleNum, which UpdateMyChnList filters on. All three
        // read channelList, so it must already be filled.
        CheckExistRole();
        UpdateChnGroupList();
        UpdateMyChnList();

        // When there is no last-login channel id but there is a last-login zone, adopt the first
        // channel in that zone, or 0 if none matches, and store it back into FGlobalMiscData.
        if (curSelectChannelId == 0 && FGlobalMiscData.LastLoginZoneId != 0)
        {
            FGlobalMiscData.LastLoginId = GetLastLoginIdByZoneId(FGlobalMiscData.LastLoginZoneId);
            curSelectChannelId = FGlobalMiscData.LastLoginId;
        }
    }

    public void GetChannelListFromJosn(int ret, GetChnFromJsonCallbackDelegate callBack)
    {
        // The callback is kept in a field so the coroutine can call it after the download.
        onGetChnFromJsonCallback = callBack;
        StartCoroutine(GetChnJosnFromWeb(ret));
    }

    public IEnumerator GetChnJosnFromWeb(int ret)
    {
        WWW www = new WWW(string.Empty);
        // Only QQ, QQHall and Weixin logins get a directory URL; any other platform keeps the
        // request built from an empty string.
        switch (MSDK.Instance.loginRetInfo.platform)
        {
            case PlatformType.QQ:           
            case PlatformType.QQHall:           
                www = new WWW("http://cdn.example/game/DirSvr/QQ_AND.json");            
                break;
            case PlatformType.Weixin:
                www = new WWW("http://cdn.example/game/DirSvr/WX_AND.json");
                break;
        }

        yield return www;

        // On a download error the callback still runs with the caller's ret, and channelList stays
        // as it was.
        if (!string.IsNullOrEmpty(www.error))
        {
            FFileLogger.LogError("FChannelManager::GetChnJosnFromWeb www load json error: " + www.error);
            onGetChnFromJsonCallback.Invoke(ret);
            yield break;
        }

        string chnListJsonStr = Encoding.UTF8.GetString(www.bytes);

            try
            {
                // A parse failure is logged and leaves the previous channelList in place; the
                // callback below runs either way.
                channelList = LitJson.JsonMapper.ToObject<List<cChnItem>>(chnListJsonStr);
            }
            catch (System.Exception e)
            {
                FFileLogger.LogError("FChannelManager::GetChannelListFromJosn() fail to read channelList to josn" + e.ToString());
            }

        onGetChnFromJsonCallback.Invoke(ret);
    }

    /// <summary>
    /// Returns the first channel whose zoneId matches, else 0, the same value SetChannelList treats
    /// as no last-login id.
    /// </summary>
    uint GetLastLoginIdByZoneId(int zoneId)
    {
        for(int i = 0; i < channelList.Count; ++ i)
        {
            if(zoneId == channelList[i].zoneId)
            {
                return channelList[i].ID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Linear search where the first match wins; null when the id is absent, which callers use to
    /// fall back to other choices.
    /// </summary>
    public cChnItem GetChnById(uint id)
    {
        for(int i = 0; i < channelList.Count; ++i)
        {
            if(channelList[i].ID == id)
            {
                return channelList[i];
            }
        }
        return null;
    }

    public string GetChnURLById(uint id)
    {
        cChnItem chnItem = GetChnById(id);
        if(chnItem != null)
        {
            return chnItem.url;
        }

        return null;
    }

    /// <summary>
    /// Last entry of channelList, or null when it is empty; SetCurChnMenuShow uses it after the id
    /// and default lookups fail.
    /// </summary>
    public cChnItem GetLastChn()
    {
        if(channelList != null && channelList.Count > 0)
        {
            return channelList[channelList.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Returns the first channel whose custom attributes carry Default = true; channels built
    /// without custom attributes are skipped.
    /// </summary>
    public cChnItem GetDefaultChn()
    {
        for (int i = 0; i < channelList.Count; ++i)
        {
            cChnItem item = channelList[i];
            if (item != null && item.custom != null && item.custom.Default)
            {
                return item;
            }
        }
        return null;
    }

    //初始化tcl的服务器列表，聚合外网显示的服务器列表，cli同步接口
    public void InitChnListFromTcl(List<TCLSChannel> tclChnlist)
    {
        // Without login info the method returns before clearing, so the old channelList survives.
        if (MSDK.Instance.loginRetInfo == null)
        {
            FFileLogger.Log("[FChannelPanel]::SetPR3ChnList loginRetInfo is null!");
            return;
        }
        string platform = MSDK.Instance.loginRetInfo.platform.ToString();
        //清空服务器列表
        channelList.Clear();

        cChnItem item;
        TCLSChannel channel = null;
        // A null or empty input leaves channelList cleared.
        if (tclChnlist == null || tclChnlist.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < tclChnlist.Count; ++i)
        {
            channel = tclChnlist[i];
            // Entries missing the category, static info or app-attribute buffer are dropped.
            if (channel != null && channel.category != null && channel.category.stStaticInfo != null && channel.category.stStaticInfo.stAppAttr != null)
            {
                string customAttStr = FTableMgr.BytesToString(ref channel.category.stStaticInfo.stAppAttr.szBuf);
                cChnCustom cursomAtt = null;
                // Only text starting with '{' is parsed as JSON; anything else counts as no custom
                // attributes. There is no catch here, so a parse exception leaves the method with
                // channelList partly filled.
                if (!string.IsNullOrEmpty(customAttStr) && customAttStr[0] == '{')
                {
                    cursomAtt = LitJson.JsonMapper.ToObject<cChnCustom>(customAttStr);
                }
                if (cursomAtt != null)
                {
                    // A channel with custom attributes is listed only if its Platform string
                    // equals the login platform's enum name. A channel without attributes is
                    // listed for every platform.
                    if (!string.IsNullOrEmpty(cursomAtt.Platform) && cursomAtt.Platform.Equals(platform))
                    {
                        item = new cChnItem();

                        item.ID = channel.category.ulCategoryID;
                        if (channel.leafs.Count > 0)
                        {
                            // zoneId is the low byte of the first leaf id times 1000 plus its
                            // second byte: leaf id 0x0203 gives 3*1000 + 2 = 3002. With no leaves,
                            // zoneId stays 0.
                            item.zoneId = (channel.leafs[0].ulLeafID & 0xFF) * 1000 + ((tclChnlist[i].leafs[0].ulLeafID >> 8) & 0xFF);
                        }
                        item.state = (uint)channel.category.stDynamicInfo.chStatus;
                        item.name = Encoding.UTF8.GetString(channel.category.stStaticInfo.szName);
                        item.type = channel.category.stStaticInfo.iCltAttr;
                        item.custom = cursomAtt;
                        // The connect URL comes from the first leaf; without leaves it is null,
                        // which sends the start button to its no-URL path.
                        item.url = channel.leafs.Count > 0 ? FTableMgr.BytesToString(ref tclChnlist[i].leafs[0].stDynamicInfo.szConnectUrl) : null;

                        channelList.Add(item);
                    }
                }
                else
                {
                    item = new cChnItem();

                    item.ID = channel.category.ulCategoryID;
                    if (channel.leafs.Count > 0)
                    {
                        item.zoneId = (channel.leafs[0].ulLeafID & 0xFF) * 1000 + ((tclChnlist[i].leafs[0].ulLeafID >> 8) & 0xFF);
                    }
                    item.state = (uint)channel.category.stDynamicInfo.chStatus;
                    item.name = Encoding.UTF8.GetString(channel.category.stStaticInfo.szName);
                    item.type = channel.category.stStaticInfo.iCltAttr;
                    item.custom = null;
                    item.url = channel.leafs.Count > 0 ? FTableMgr.BytesToString(ref tclChnlist[i].leafs[0].stDynamicInfo.szConnectUrl) : null;

                    channelList.Add(item);
                }
             
            }
        }


    }
    //把聚合后的服务器列表转换成json
    void WriteChnListToLocal(List<cChnItem> channelList)
    {
       
            try
            {
                string channellistJson = LitJson.JsonMapper.ToJson(channelList);
                File.WriteAllText("D:\\SVR_Test.txt", channellistJson, Encoding.UTF8);
            }
            catch (System.Exception e)
            {
                FFileLogger.LogError("FChannelManager::GetChannelListFromJosn() 从josn文件转换服务器列表失败" + e.ToString());
            }      
        
    }
    /// <summary>
    /// Sets roleNum to 1 on every channel whose zoneId matches a positive entry of
    /// FGlobalMiscData.AryLocalChn. Nothing here resets roleNum, so earlier marks stay.
    /// </summary>
    void CheckExistRole()
    {
        int[] arry = FGlobalMiscData.AryLocalChn;
        if (arry != null)
        {
            for (int i = 0; i < arry.Length; i++)
            {
                if (arry[i] > 0)
                {
                    for (int j = 0; j < channelList.Count; j++)
                    {
                        if (channelList[j].zoneId == arry[i])
                        {
                            channelList[j].roleNum = 1;
                        }
                    }
                }
            }
        }
    }

    void UpdateChnGroupList()
    {
        chnGroupList.Clear();
        // Ceiling of Count/10 with a minimum of one tab: 0 to 10 channels give 1, and 25 give
        // 24/10 + 1 = 3.
        maxChannelGroupId = channelList.Count < CHN_NUM_PER_GROUP ? 1 : (channelList.Count - 1) / CHN_NUM_PER_GROUP + 1;
        // Tabs are added from the highest id down, so index 0 is the last page; the detail panel
        // relies on that order.
        for (int i = maxChannelGroupId; i > 0; --i)
        {
            cchnGroup tempGroup = new cchnGroup();
            // The prefix is a table message for Weixin or for other platforms, and the literal QQ
            // for QQ and QQHall logins.
            if(MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
            {
                tempGroup.name = FTableMgr.Instance.GetPopMsgStr(375);//微信
            }
            else if(MSDK.Instance.loginRetInfo.platform == PlatformType.QQ || MSDK.Instance.loginRetInfo.platform == PlatformType.QQHall)
            {
                  tempGroup.name = "QQ";
            }
            else 
            {
                     tempGroup.name = FTableMgr.Instance.GetPopMsgStr(376);//企鹅
            }
                  
            // Appends the channel range through table format 378: group 3 gets the arguments 21
            // and 30, even when fewer channels exist.
            tempGroup.name += string.Format(FTableMgr.Instance.GetPopMsgStr(378), (i - 1) * CHN_NUM_PER_GROUP + 1,  i * CHN_NUM_PER_GROUP );

            tempGroup.id = i;
            chnGroupList.Add(tempGroup);
        }
    }

    /// <summary>
    /// Rebuilt from scratch on each call, it holds, in channelList order, each channel with a
    /// positive roleNum.
    /// </summary>
    void UpdateMyChnList()
    {
        myChannelList.Clear();

        for(int i = 0; i < channelList.Count; ++i)
        {
            if(channelList[i].roleNum > 0)
            {
                myChannelList.Add(channelList[i]);
            }
        }
    }
    
}
