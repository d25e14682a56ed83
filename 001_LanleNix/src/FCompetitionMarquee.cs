/*
 * Scrolls competition broadcast text across a clipped panel and chains one broadcast after the
 * next. Enabling the component subscribes to the start-broadcast event and plays the current
 * broadcast from FCompetitionMgr. Each time the position tween finishes, NextAnnounce fetches the
 * next broadcast, so playback continues until a null broadcast or empty text hides the marquee
 * object. Assigning new text raises a flag so LateUpdate recomputes the tween endpoints and the
 * background width from the label width. Disabling the component detaches the listener and removes
 * the finish callback.
 */
using protocol;
using System;
using UnityEngine;

public class FCompetitionMarquee : MonoBehaviour ,IEventListener
{
    /// <summary>
    /// Pixel margin added to both tween endpoints and to the background width.
    /// </summary>
    private const int BKLABEL_OFFSET = 60;
    public UISprite marqueeBackground;
    public TweenPosition tweenPosition;
    public UILabel contentlabel;
    public UIPanel marqueePanel;
    public Transform marquequeGO;
    /// <summary>
    /// Raised when new text is assigned, so LateUpdate recomputes the endpoints once from the
    /// label's new width.
    /// </summary>
    private bool setNewContentFlag;
    /// <summary>
    /// Broadcast currently shown. Null hides the marquee.
    /// </summary>
    private CSLmBroadcast broadcastInfo;
    private void Awake()
    {
        this.setNewContentFlag = false;
        tweenPosition.enableLowLevelCheck = false;
        this.contentlabel.fontSize = 24;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this,FEventDefine.CompetitionClientStartShowBroadcast);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this,FEventDefine.CompetitionClientStartShowBroadcast);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.CompetitionClientStartShowBroadcast:
                // Restarts only a hidden marquee. A visible one is already chaining broadcasts
                // through the tween finish callback, and calling Play would cut off the running
                // text.
                if (null != marquequeGO && !marquequeGO.gameObject.activeSelf)
                {
                    Play();
                }
                break;
            default:
                break;
        }

        return true;
    }
    private void OnEnable()
    {
        AttachEvent();
        Play();
    }

    private void LateUpdate()
    {
        if (setNewContentFlag)
        {
            setNewContentFlag = false;
            // For example, with panel width 800, clip x 0 and label width 300: to.x = -400 - 300 -
            // 60 = -760 and from.x = 400 + 60 = 460. to is computed first from the old from's y
            // and z, so from keeps those same values.
            tweenPosition.to = new Vector3(-marqueePanel.width / 2 - contentlabel.width - BKLABEL_OFFSET + marqueePanel.baseClipRegion.x, tweenPosition.from.y, tweenPosition.from.z);
            tweenPosition.from = new Vector3(marqueePanel.width / 2 + marqueePanel.baseClipRegion.x + BKLABEL_OFFSET, tweenPosition.to.y, tweenPosition.to.z);
            if (null != marqueeBackground)
            {
                // The background grows with the text; a 300-wide label gives a background width of
                // 360.
                marqueeBackground.width = contentlabel.width + BKLABEL_OFFSET;
            }
        }
    }

    void OnDisable()
    {
        DetachEvent();
        Stop();
    }
    public void Play()
    {
        // Starts from the manager's current broadcast rather than advancing to the next one.
        broadcastInfo = FCompetitionMgr.Instance.GetCurLmBroadcast();
        PlayXuanYaoAnnounce();

        // Adds NextAnnounce only when the finish list is empty, so repeated Play calls do not
        // register it twice. If any other delegate is already present, NextAnnounce is not added.
        if (this.tweenPosition.onFinished == null || this.tweenPosition.onFinished.Count <= 0)
        {
            EventDelegate.Add(this.tweenPosition.onFinished, this.NextAnnounce);
        }
    }

    public void Stop()
    {
        // Removing the callback ends the chain, so a disabled marquee stops pulling broadcasts.
        EventDelegate.Remove(this.tweenPosition.onFinished, this.NextAnnounce);
    }

    private void PlayXuanYaoAnnounce()
    {
        if (null == broadcastInfo)
        {
            if (null != marquequeGO)
            {
                marquequeGO.gameObject.SetActive(false);
            }

            return;
        }

        string content = GetBroadcastContent(broadcastInfo);
        if (null != marquequeGO)
        {
            // The marquee is shown only for non-empty text; an unknown broadcast type produces
            // empty text and hides it.
            marquequeGO.gameObject.SetActive(!content.Equals(string.Empty));
        }

        if (content.Equals(string.Empty))
        {
            return;
        }

        contentlabel.text = content;
        setNewContentFlag = true;

        // The tween rewinds and runs forward from its start. The endpoints are replaced later in
        // LateUpdate through the flag.
        tweenPosition.PlayForward();
        this.tweenPosition.ResetToBeginning();
        this.tweenPosition.enabled = true;
    }

    public void NextAnnounce()
    {
        // Runs when the tween finishes and advances the manager to the next broadcast. A null
        // result hides the marquee and ends the loop.
        broadcastInfo = FCompetitionMgr.Instance.GetNextLmBroadcast();

        PlayXuanYaoAnnounce();
    }

    /// <summary>
    /// Chooses a formatter by casting chType to LmBroadcastType and passing it the matching member
    /// of stData. A null broadcast or null stData returns empty text without logging; an unknown
    /// type is logged and also returns empty text.
    /// </summary>
    private string GetBroadcastContent(CSLmBroadcast broadcast)
    {
        string content = string.Empty;
        if (null == broadcast || null == broadcast.stData)
        {
            return content;
        }

        switch ((LmBroadcastType)broadcast.chType)
        {
            case LmBroadcastType.BroadcastTypeGodFirstChange:
                {
                    return GetBroadcastContentByBestGodChange(broadcast.stData.stLmBroadcastGodFirstChange);
                }

            case LmBroadcastType.BroadcastTypeBeGod:
                {
                    return GetBroadcastContentByBeGod(broadcast.stData.stLmBroadcastBeGod);
                }

            case LmBroadcastType.BroadcastTypePromote:
                {
                    return GetBroadcastContentByPromote(broadcast.stData.stLmBroadcastPromote);
                }

            case LmBroadcastType.BroadcastTypePlace:
                {
                    return GetBroadcastContentByPlace(broadcast.stData.stLmBroadcastPlace);
                }

            case LmBroadcastType.BroadcastTypeKillGod:
                {
                    return GetBroadcastContentByKillGod(broadcast.stData.stLmBroadcastKillGod);
                }

            case LmBroadcastType.BroadcastTypeKillFirstGod:
                {
                    return GetBroadcastContentByKillBestGod(broadcast.stData.stLmBroadcastKillFirstGod);
                }
            default:
                FFileLogger.Log("Invaild braodcast chType:" + broadcast.chType);
                break;
        }
        return content;
    }

    /// <summary>
    /// Fills the pop-message format with the player name and the value of GetLMName.
    /// </summary>
    private string GetBroadcastContentByBestGodChange(CSLmBroadcastGodFirstChange info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmBroadcastGodFirstChange), FTableMgr.BytesToString(ref info.szName), FCompetitionMgr.Instance.GetLMName());
        return content;
    }

    private string GetBroadcastContentByBeGod(CSLmBroadcastBeGod info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmBroadcastBeGod), FTableMgr.BytesToString(ref info.szName), FCompetitionMgr.Instance.GetLMName());
        return content;
    }

    /// <summary>
    /// Fills the format with the name, the GetLMName value and a third argument: the grade name for
    /// iGrade.
    /// </summary>
    private string GetBroadcastContentByPromote(CSLmBroadcastPromote info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmMarqueePromoteMessage), FTableMgr.BytesToString(ref info.szName), FCompetitionMgr.Instance.GetLMName(), FCompetitionMgr.Instance.GetGradeName(info.iGrade));
        return content;
    }

    /// <summary>
    /// Fills the format with the killer name, the GetLMName value and the killed player's name, in
    /// that order.
    /// </summary>
    private string GetBroadcastContentByKillBestGod(CSLmBroadcastKillFirstGod info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmBroadcastKillBestGod), FTableMgr.BytesToString(ref info.szKillerName), FCompetitionMgr.Instance.GetLMName(), FTableMgr.BytesToString(ref info.szBeKillName));
        return content;
    }
    
    /// <summary>
    /// Uses the same argument order as the promote message, with a different format string.
    /// </summary>
    private string GetBroadcastContentByPlace(CSLmBroadcastPlace info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmMarqueePlaceMessage), FTableMgr.BytesToString(ref info.szName), FCompetitionMgr.Instance.GetLMName(), FCompetitionMgr.Instance.GetGradeName(info.iGrade));
        return content;
    }

    private string GetBroadcastContentByKillGod(CSLmBroadcastKillGod info)
    {
        string content = string.Empty;
        if (null == info)
        {
            return content;
        }

        content = string.Format(FTableMgr.Instance.GetPopMsgStr((int)EPopType.LmBroadcastKillGod),FTableMgr.BytesToString(ref info.szKillerName), FCompetitionMgr.Instance.GetLMName(), FTableMgr.BytesToString(ref info.szBeKillName));
        return content;
    }
}
