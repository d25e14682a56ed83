/*
 * Shows the server picker's detail view, which switches between a "my channels" list and one
 * ten-channel page of the full channel list, with a scrollable row of group tabs beside it. Init
 * must run after FChannelManager.SetChannelList has filled the manager's lists. It reads the
 * last-login channel, the role-owning channel list and the group list from there, and binds each
 * scroll view to a row-filling callback. RefreshChannels copies the chosen page into showChnList,
 * which UpdateChannels reads. Close hands the manager's CurSelectChannelId back to the channel
 * panel's header.
 */
using UnityEngine;
using System.Collections.Generic;

public class FChannelDetailPanel : MonoBehaviour
{
    public FScrollView myChnscrollView;
    public FScrollView chnScrollView;
    public FScrollView chnGroupScrollView;

    public FChnItem lastLoginChannel;
    public GameObject myChannelGo;
    public GameObject channelsGo;
    public GameObject myChannelGroupGo;

    /// <summary>
    /// Page of channels copied out of FChannelManager.channelList by RefreshChannels; the rows of
    /// chnScrollView read from it.
    /// </summary>
    private List<cChnItem> showChnList = new List<cChnItem>();
    /// <summary>
    /// Init sets this and chnGroupList to the manager's own list objects, not copies. They
    /// therefore see later changes the manager makes, while the counts bound to the scroll views
    /// stay as they were at Init.
    /// </summary>
    private List<cChnItem> myChnList = new List<cChnItem>();
    private List<cchnGroup> chnGroupList = new List<cchnGroup>();

    void Awake()
    {
        // The my-channels tab gets its click handler once here, not in Init.
        UIEventListener.Get(myChannelGroupGo).onClick = MyChannelGroupOnClick;
    }

    void OnDestroy()
    {
    }

    void Start()
    {
    }

    //data
    public void Init()
    {
        cChnItem lastLoginChn = FChannelManager.Instance.GetChnById(FGlobalMiscData.LastLoginId);
        // With a known last-login channel, open on the my-channels view and show that channel in
        // the dedicated item. Otherwise hide that item and open the highest-numbered group.
        if (lastLoginChn != null)        
        {
            UIToggle toggle = myChannelGroupGo.GetComponent<UIToggle>();
            if (null != toggle)
            {
                // Turns the my-channels tab on, matching the view opened below; UpdateChnGroup
                // turns the first group tab on only in the opposite case.
                toggle.value = (lastLoginChn != null);
            }            
            myChannelGo.SetActive(true);
            channelsGo.SetActive(false);
            lastLoginChannel.gameObject.SetActive(true);

            lastLoginChannel.SetChnItemData(lastLoginChn);
        }
        else
        {
            lastLoginChannel.gameObject.SetActive(false);

            OpenNewChannelGroup();
        }
        myChnList = FChannelManager.Instance.myChannelList;
        if (null != myChnscrollView)
        {
            // The scroll view is given only the row count; it calls UpdateMyChannels with a row's
            // transform and index.
            myChnscrollView.BindDataSource(myChnList.Count, UpdateMyChannels);
        }

        chnGroupList = FChannelManager.Instance.chnGroupList;
        if(null != chnGroupScrollView)
        {
            chnGroupScrollView.BindDataSource(chnGroupList.Count, UpdateChnGroup);
        }
    }

    /// <summary>
    /// Groups are numbered from 1, so MaxChannelGroupId is the page holding the end of channelList.
    /// chnGroupList keeps that group at index 0, which is why UpdateChnGroup switches index 0 on
    /// when there is no last login.
    /// </summary>
    void OpenNewChannelGroup()
    {
        //默认刷新第一组
        RefreshChannels(FChannelManager.Instance.MaxChannelGroupId);
        myChannelGo.SetActive(false);
        channelsGo.SetActive(true);
    }

    public void UpdateChannels(Transform tran, int index)
    {
        // Indices beyond showChnList are ignored, leaving that row untouched.
        if (index >= showChnList.Count)
        {
            return;
        }

        FChnItem item = tran.gameObject.GetComponent<FChnItem>();
        if (item != null)
        {
            item.SetChnItemData(showChnList[index]);
        }
    }

    public void UpdateMyChannels(Transform tran, int index)
    {
        if (index >= myChnList.Count)
        {
            return;
        }

        FChnItem item = tran.gameObject.GetComponent<FChnItem>();
        if (item != null)
        {
            item.SetChnItemData(myChnList[index]);
        }
    }

    public void UpdateChnGroup(Transform tran, int index)
    {
        if(index >= chnGroupList.Count)
        {
            return;
        }

        FChnGroupItem item = tran.gameObject.GetComponent<FChnGroupItem>();
        if(item != null)
        {
            item.SetChnGroupInfo(chnGroupList[index]);
        }

        // Index 0 is the highest group id; its tab is on only when no last-login channel exists,
        // the case in which Init opened that group.
        if(index == 0)
        {
            cChnItem lastLoginChn = FChannelManager.Instance.GetChnById(FGlobalMiscData.LastLoginId);
            UIToggle toggle = tran.gameObject.GetComponent<UIToggle>();
            if(null != toggle)
            {
                toggle.value = (lastLoginChn == null);
            }            
        }
    }

    public void RefreshChannels(int groupId)
    {
        this.showChnList.Clear();

        // Group g covers channelList indices (g-1)*10 up to g*10, clamped to the list size. With
        // 25 channels, group 3 gives 20 to 25, i.e. five rows.
        int minIndex = (groupId - 1) * 10;
        int maxIndex = (groupId * 10);
        maxIndex = maxIndex > FChannelManager.Instance.channelList.Count ? FChannelManager.Instance.channelList.Count : maxIndex;

        for (int i = minIndex; i < maxIndex; ++i)
        {
            this.showChnList.Add(FChannelManager.Instance.channelList[i]);
        }


        if (null != chnScrollView)
        {
            chnScrollView.BindDataSource(showChnList.Count, UpdateChannels);
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        // The header is refreshed from the manager's selection, which FChnItem.ChnItemOnClick sets
        // before calling Close.
        FFrontEndHUD.Instance.channelPanel.SetCurChnMenuShow(FChannelManager.Instance.CurSelectChannelId);
    }

    //function
    public void CloseDetailChannelOnClick()
    {
        Close();
    }

    public void MyChannelGroupOnClick(GameObject go)
    {
        if(null != myChannelGo && null != channelsGo)
        {
            myChannelGo.SetActive(true);
            channelsGo.SetActive(false);
        }
    }
}

/// <summary>
/// A group tab: id is the 1-based page number passed to RefreshChannels, name is the label shown.
/// </summary>
public class cchnGroup
{
   public  string name;
   public  int id;
}
