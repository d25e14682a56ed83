/*
 * Shows image notices one at a time, keeping only those whose start and end times include the
 * current server time. ShowPanel shows cached notice data right away if there is any, otherwise a
 * loading label, and always asks FNotieInfoLoader to load. The loader reports back through a
 * listener that holds only a weak reference to the panel; when new data arrives, the listener
 * restarts the display from the first notice. After the last notice, the OK button hands over to
 * either the AMS notice dialog or the HUD's active panel. When that panel closes, or a notice link
 * is followed, EndNoticePanel detaches the listeners and unloads this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// 显示公告
/// FTE页面
/// </summary>
public class FNoticePanel : MonoBehaviour
{
    public GameObject LoadingLayout;
    public UILabel LoadingLabel;

    public GameObject NotifyOKBtn;
    public FActiveImgLayout ImgLayout;

    private LoadActiveInfoEndListener _dataListener;
    /// <summary>
    /// 数据是否准备就绪
    /// </summary>
    private bool _hasData;

    /// <summary>
    /// _needShowList holds the time-filtered notices. _curShowIdx is the index of the next notice
    /// to show, because each display step post-increments it; -1 means nothing has been shown yet.
    /// </summary>
    private List<FImgActiveDetal> _needShowList;
    private int _curShowIdx = -1;

    /// <summary>
    /// Reused one-item list that is passed to ImgLayout, so each screen shows exactly one notice.
    /// </summary>
    private List<FImgActiveDetal> _cacheList = new List<FImgActiveDetal>();

    void Awake()
    {
        FFrontEndHUD.Instance.noticePanel = this;

        if (NotifyOKBtn)
        {
            UIEventListener.Get(NotifyOKBtn).onClick = OnBtnOKClick;
        }

        transform.localPosition = new Vector3(0, 0, 0);

        gameObject.SetActive(false);
        
        ImgLayout.OnUrlClickedListener = OnUrlClickedListener;

        _dataListener = new LoadActiveInfoEndListener(this);
    }
    
    /// <summary>
    /// The notice flow only ends when FActiveUrlJumper reports that it handled the link.
    /// </summary>
    private void OnUrlClickedListener(string url)
    {
        if (FActiveUrlJumper.GotoUrl(url))
        {
            EndNoticePanel();
        }
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.noticePanel = null;
        }
    }
    
    /// <summary>
    /// 显示面板
    /// 
    /// 如果是第一次打开，显示LoadingLabel，并开始加载数据
    /// 否则，直接显示广告
    /// </summary>
    public void ShowPanel()
    {
        // Cached data is shown immediately, and the loader is still asked for fresh data. If that
        // data arrives, OnLoadEnd replaces the display and starts again from the first notice.
        gameObject.SetActive(true);

        if (null != FGlobalMiscData.Instance.ActiveIdx &&
            null != FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal &&
            FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal.Count != 0)
        {
            _hasData = true;
            _curShowIdx = 0;
            _needShowList = GetNeedShowList(FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal);
            SetData(_curShowIdx++);
        }
        else
        {
            LoadingLayout.SetActive(true);
            LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(408); //加载数据...
        }

        FNotieInfoLoader.Instance.Load(_dataListener);
    }
    
    

    /// <summary>
    /// Turns the server time (seconds since the Unix epoch) into local time, then keeps notices in
    /// their original order whose time window includes that moment.
    /// </summary>
    private List<FImgActiveDetal> GetNeedShowList(List<FImgActiveDetal> allData)
    {
        List<FImgActiveDetal> retList = new List<FImgActiveDetal>();
        // The epoch is converted to local time first, so adding nowSec gives local clock time for
        // comparing with the notice strings.
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0));

        long nowSec = FGlobalPlayerData.Instance.NowServerTime;
        DateTime dtNow = dt.AddSeconds(nowSec);

        for (int i = 0, size = allData.Count; i < size; i++)
        {
            FImgActiveDetal item = allData[i];

            if (IsTimeMatch(dtNow, item.StartTime, item.EndTime))
            {
                retList.Add(item);
            }
        }

        return retList;
    }
    
    /// <summary>
    /// An out-of-range index sends an empty list, which leaves the image layout with nothing to
    /// show.
    /// </summary>
    private void SetData(int idx)
    {
        _cacheList.Clear();
        if (idx < _needShowList.Count)
        {
            _cacheList.Add(_needShowList[idx]);
        }
        ImgLayout.SetData(_cacheList);
    }

    /// <summary>
    /// Both bounds are strict. A missing or unparseable bound puts no limit on that side, so a
    /// notice with neither bound always matches. For example, a parsed start one hour from now
    /// returns false without checking the end.
    /// </summary>
    private bool IsTimeMatch(DateTime nowTime, string startTime, string endTime)
    {
        bool result = true;
        bool hasStartTime = !String.IsNullOrEmpty(startTime);
        
        if (hasStartTime)
        {
            DateTime dataTime;
            bool isTime = DateTime.TryParse(startTime, out dataTime);
            if (isTime)
            {
                result = nowTime > dataTime;
            }
        }

        if (!String.IsNullOrEmpty(endTime))
        {
            DateTime endDateTime;
            bool isTime = DateTime.TryParse(endTime, out endDateTime);
            if (isTime)
            {
                if (hasStartTime)
                {
                    if (result)
                    {
                        result = nowTime < endDateTime;
                    }
                }
                else
                {
                    result = nowTime < endDateTime;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 关闭公告面板
    /// </summary>
    private void EndNoticePanel()
    {
        // Removes the close callback from the active panel and cancels the loader listener, so
        // neither one calls into this panel after it unloads.
        if (null != FFrontEndHUD.Instance._activePanel)
        {
            FFrontEndHUD.Instance._activePanel.OnPanelCloseListener = null;
        }

        FNotieInfoLoader.Instance.CancelListener(_dataListener);

        // 这个面板不需要 停止 NGUITool.SetActiveHierarchy, 交由UnloadManager管理
        FFrontEndUILoader.Instance.OnUnloadUI(gameObject);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void OnBtnOKClick(GameObject btn)
    {
        // After the last notice, OK moves on to the next stage. For example, with two notices:
        // ShowPanel shows index 0 and the counter becomes 1, the first OK shows index 1 and the
        // counter becomes 2, and the second OK finds 2 >= 2 and moves on.
        if (_curShowIdx == -1 || 
            null == _needShowList ||
            _curShowIdx >= _needShowList.Count)
        {
            gameObject.SetActive(false);
            
            if (AmsManager.isUseNewGongGao)
            {
                AmsManager.Instance.ShowGongGaoDialog();
            }
            else
            {
                FFrontEndHUD.Instance.ActivePanel.ShowPanel();
                FFrontEndHUD.Instance.ActivePanel.OnPanelCloseListener = EndNoticePanel;
            }
        }
        else
        {
            SetData(_curShowIdx++);
        }
    }

    /// <summary>
    /// Listener given to FNotieInfoLoader. The WeakReference means the loader keeping this listener
    /// does not keep the panel alive.
    /// </summary>
    private class LoadActiveInfoEndListener : FNotieInfoLoader.ILoadListener
    {
        private WeakReference _reference;

        public LoadActiveInfoEndListener(FNoticePanel imgView)
        {
            _reference = new WeakReference(imgView);
        }


        /// <summary>
        /// Returns early if the panel has been collected. The null comparison on the cast target
        /// uses Unity's equality, which also treats a destroyed panel as null.
        /// </summary>
        public void OnLoadEnd(bool isGetNew)
        {
            if (!_reference.IsAlive)
            {
                return;
            }

            FNoticePanel target = (FNoticePanel) _reference.Target;

            if (null == target)
            {
                return;
            }

            // New non-empty data hides the loading layout and restarts from the first notice,
            // replacing anything already shown.
            if (isGetNew)
            {
                if (null != FGlobalMiscData.Instance.ActiveIdx &&
                    null != FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal &&
                    FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal.Count != 0)
                {
                    target._hasData = true;
                    if (target.LoadingLayout.activeSelf)
                    {
                        target.LoadingLayout.SetActive(false);
                    }
                    target._curShowIdx = 0;
                    target._needShowList = target.GetNeedShowList(FGlobalMiscData.Instance.ActiveIdx.ImgActiveDetal);
                    target.SetData(target._curShowIdx++);
                }
            }
            else if(!target._hasData)
            {
                // When the loader has nothing new and no data has ever been shown, the loading
                // label switches to the "no notice" text.
                target.LoadingLabel.text = FTableMgr.Instance.GetPopMsgStr(407); //当前无公告 
            }
        }
    }
}
