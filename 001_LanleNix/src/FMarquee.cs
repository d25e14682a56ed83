/*
 * Scrolls server broadcast messages across a clipped NGUI panel as a marquee, picking which
 * message to show from the login manager's broadcast list according to uiType. Play arms the list,
 * StartPlayAnnounce picks the first playable source-1 entry and falls back to PlayXuanYaoAnnounce
 * when that yields no text, and SetBroadCast formats the text, sets the tween and shows or hides
 * the bq child. When the tween finishes, NextAnnounce marks what was shown as played and picks
 * again, so shown entries are skipped later and bq is hidden once nothing qualifies. Dispatcher
 * events restart this only while bq is inactive; enabling attaches listeners and plays, and
 * disabling detaches them and unhooks the tween callback.
 */
using UnityEngine;
using System;
using protocol;
using System.Collections.Generic;

public class FMarquee : MonoBehaviour, IEventListener
{
    /// <summary>
    /// uiType also selects the Awake clip layout and which broadcasts qualify: source-1 entries
    /// need chType equal to uiType or 0, and xuanyao entries are shown only for uiType 1, 3, 6, 7
    /// or 8.
    /// </summary>
    [Tooltip("界面类型：1-主界面，2-充值界面, 3-PVP界面, 4-商城, 5-PVP商城, 6-仓库, 7-挑战, 8-闯关")]
    public int uiType = 1;
    /// <summary>
    /// Padding added to the label width for the background sprite, and also subtracted from the
    /// adjusted width for the uiType 5 and 6 clip region.
    /// </summary>
    private const int BKLABEL_OFFSET = 60;
    public UISprite marqueeBackground;

    TweenPosition tweenPosition;
    UILabel contentlabel;

    UIPanel marqueePanel;
    public Transform marquequeGO;

    /// <summary>
    /// Set by SetBroadCast and consumed once in LateUpdate, which recomputes the tween endpoints
    /// and background width from the label's width after the text change.
    /// </summary>
    private bool setNewContentFlag;

    /// <summary>
    /// Entries currently on screen, which NextAnnounce marks as played; releaseBroadcast is cleared
    /// on every StartPlayAnnounce, while xuanyaoBroadcast keeps its last value until
    /// PlayXuanYaoAnnounce runs again.
    /// </summary>
    private CSBroadcast xuanyaoBroadcast;
    private CSBroadcast releaseBroadcast;

    /// <summary>
    /// Reference to loginMgr's list taken in Play; CSBroadcast is a reference type (it is compared
    /// with null), so the chStatus and iTimes changes made here write through to the shared
    /// entries.
    /// </summary>
    private CSGetBroadcastRes broadcastInfo = null;

    void Awake()
    {
        setNewContentFlag = false;

        tweenPosition = GetComponentInChildren<TweenPosition>();
        contentlabel = GetComponentInChildren<UILabel>();
        marqueePanel = gameObject.GetComponent<UIPanel>();
        marquequeGO = transform.FindChild("bq");
        tweenPosition.enableLowLevelCheck = false;

        contentlabel.fontSize = 24;

        // Per-uiType clip layout; values 2 and 3 keep the panel as authored.
        if (uiType == 1)
        {
            if (marqueePanel != null)
            {
                // Widens the clip region by the gap between the adjusted width and 1136 and moves
                // its centre left by half that gap, so only the left edge moves: adjusted width
                // 1236 with panel width 800 gives a 900-wide region at x = clipOffset.x - 50.
                float newWidth = UIRoot.GetAjustWidth();
                float offset = newWidth - 1136 + marqueePanel.width;
                float cliptOffset = marqueePanel.clipOffset.x - (offset - marqueePanel.width) / 2f;
                marqueePanel.baseClipRegion = new Vector4(cliptOffset, marqueePanel.clipOffset.y, offset, marqueePanel.height);
            }
        }
        else if (uiType == 4)
        {
            if (marqueePanel != null)
            {
                FLayoutConst.ExpandSize(marqueePanel, FLayoutConst.offsetW*2, 0);
            }
        }
        else if (uiType == 5 || uiType == 6)
        {
            if (marqueePanel != null)
            {
                // Moves the panel down to y -215 and clips a region centred at x 0 that is
                // BKLABEL_OFFSET narrower than the adjusted width, e.g. 1236 gives 1176.
                marqueePanel.transform.localPosition = new Vector3(0, -215, 0);
                float newWidth = UIRoot.GetAjustWidth();
                float offset = newWidth - BKLABEL_OFFSET;
                marqueePanel.baseClipRegion = new Vector4(0, marqueePanel.clipOffset.y, offset, marqueePanel.height);
            }
        }
        else if (uiType == 7 || uiType == 8)
        {
            if (marqueePanel != null)
            {
                // Scales the clip width by adjusted width over 1136 and shifts its centre right by
                // half the growth, keeping the left edge fixed: adjusted width 1278 and panel
                // width 800 give 900 wide at x = clipOffset.x + 50.
                float newWidth = UIRoot.GetAjustWidth();
                float offset = newWidth / 1136 * marqueePanel.width;
                float cliptOffset = marqueePanel.clipOffset.x + (offset - marqueePanel.width) / 2f;
                marqueePanel.baseClipRegion = new Vector4(cliptOffset, marqueePanel.clipOffset.y, offset, marqueePanel.height);
            }
        }
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.GE_PRIORITY_MARQUEE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.GE_XUANYAO_IS_CHANGE);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.GE_PRIORITY_MARQUEE);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.GE_XUANYAO_IS_CHANGE);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Both events act only while bq is hidden, so a message already scrolling is not cut off;
        // every key returns true.
        switch (key)
        {
            case FEventDefine.GE_PRIORITY_MARQUEE:
                if (marquequeGO != null && !marquequeGO.gameObject.activeSelf)
                {
                    Play();
                }
                break;
            case FEventDefine.GE_XUANYAO_IS_CHANGE:
                if (marquequeGO != null && !marquequeGO.gameObject.activeSelf)
                {
                    PlayXuanYaoAnnounce();
                }
                break;
            default:
                break;
        }
        return true;
    }

    void OnEnable()
    {
        // Attaching and playing on enable restarts the marquee from loginMgr's current list each
        // time the object becomes active.
        AttachEvent();
        Play();
    }

    void LateUpdate()
    {
        if (setNewContentFlag)
        {
            setNewContentFlag = false;
            // The tween starts 60 units past the right clip edge and ends at the left clip edge
            // minus the label width minus 60: panel width 800, label width 300 and clip x 0 give a
            // run from 460 to -760; to is set first from from.y and from.z, then from copies them
            // back, so y and z stay as they were.
            tweenPosition.to = new Vector3(-marqueePanel.width / 2 - contentlabel.width - 60 + marqueePanel.baseClipRegion.x , tweenPosition.from.y, tweenPosition.from.z);
            tweenPosition.from = new Vector3(marqueePanel.width / 2 + marqueePanel.baseClipRegion.x + 60, tweenPosition.to.y, tweenPosition.to.z);

            if (null != marqueeBackground)
            {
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
        // The list must be fetched before InitResleaseBrocadCastInfo arms it and StartPlayAnnounce
        // reads it; NextAnnounce is hooked last and Stop removes it.
        broadcastInfo = FGameRoot.Instance.loginMgr.broadcastInfo;
        InitResleaseBrocadCastInfo();
        StartPlayAnnounce();
        EventDelegate.Add(tweenPosition.onFinished, NextAnnounce);
    }

    void InitResleaseBrocadCastInfo()
    {
        if (broadcastInfo == null) return;
        // Re-arms only the first source-1 entry, even when its chType doesn't fit this uiType;
        // other entries keep the status they already had.
        for (int i = 0; i < broadcastInfo.iNum; i++)
        {
            if (broadcastInfo.astBroadcast[i].chSrc == 1)
            {
                broadcastInfo.astBroadcast[i].chStatus = 1;
                break;
            }
        }
    }

    public void Stop()
    {
        EventDelegate.Remove(tweenPosition.onFinished, NextAnnounce);
    }

    void StartPlayAnnounce()
    {
        // refresh
        tweenPosition.ResetToBeginning();
        tweenPosition.enabled = true;
        string contentStr = string.Empty;
        releaseBroadcast = null;
        releaseBroadcast = GetReleaseBroadCast();
        contentStr = SetBroadCast(releaseBroadcast);
        // SetBroadCast returns empty text only for a null entry, so this means no source-1 entry
        // qualified and the xuanyao entry is tried instead.
        if (contentStr == string.Empty)
        {
            PlayXuanYaoAnnounce();
        }
    }

    void PlayXuanYaoAnnounce()
    {
        // refresh
        tweenPosition.ResetToBeginning();
        tweenPosition.enabled = true;
        xuanyaoBroadcast = GetXuanYaoBroadCast();
        SetBroadCast(xuanyaoBroadcast);
    }

    CSBroadcast GetReleaseBroadCast()
    {
        if (broadcastInfo == null) return null;
        CSBroadcast tempBroadcast = null;
        // Takes the first entry with chSrc 1, chType equal to uiType or 0, chStatus 1 and iTimes
        // above 0; iTimes is the remaining play count that NextAnnounce lowers.
        for (int i = 0; i < broadcastInfo.iNum; i++)
        {
            if (broadcastInfo.astBroadcast[i].chSrc == 1)
            {
                if (broadcastInfo.astBroadcast[i].chType == uiType ||
                    broadcastInfo.astBroadcast[i].chType == 0)
                {
                    if (broadcastInfo.astBroadcast[i].chStatus == 1 && broadcastInfo.astBroadcast[i].iTimes > 0)
                    {
                        tempBroadcast = broadcastInfo.astBroadcast[i];
                        break;
                    }
                }
            }
        }

        return tempBroadcast;
    }

    CSBroadcast GetXuanYaoBroadCast()
    {
        if (broadcastInfo == null) return null;
        CSBroadcast tempBroadcast = null;
        // Only the first entry whose chSrc isn't 1 is examined: the break runs whether or not its
        // status is 1, so later ones are never picked, and for uiTypes outside the listed set the
        // loop ends with null.
        for (int i = 0; i < broadcastInfo.iNum; i++)
        {
            if (broadcastInfo.astBroadcast[i].chSrc != 1)
            {
                if (uiType == 1 || uiType == 3 || uiType == 6 || uiType == 7 || uiType == 8)
                {
                    if (broadcastInfo.astBroadcast[i].chStatus == 1)
                    {
                        tempBroadcast = broadcastInfo.astBroadcast[i];
                    }
                    break;
                }
            }
        }

        return tempBroadcast;
    }

    public void NextAnnounce()
    {
        // Runs when the tween finishes: shown entries get chStatus 0 and the release entry loses
        // one iTimes, floored at 0, before picking again; with nothing left StartPlayAnnounce
        // still resets and enables the tween, so this keeps firing each cycle until Stop removes
        // it.
        if (releaseBroadcast != null)
        {
            releaseBroadcast.chStatus = 0;
            releaseBroadcast.iTimes = releaseBroadcast.iTimes > 0 ? releaseBroadcast.iTimes - 1 : 0;
        }
        if (xuanyaoBroadcast != null)
        {
            xuanyaoBroadcast.chStatus = 0;
        }
        StartPlayAnnounce();
    }

    string SetBroadCast(CSBroadcast broadcast)
    {
        string contentStr = string.Empty;
        if (broadcast != null)
        {
            contentStr = GetBroadcastContent(broadcast);
            contentlabel.text = contentStr;
            setNewContentFlag = true;
            // iSpeed becomes the tween duration in seconds, so a larger value scrolls the text
            // more slowly.
            tweenPosition.duration = broadcast.iSpeed;
            tweenPosition.PlayForward();
            // refresh
            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
        }

        if (null != marquequeGO)
        {
            // bq is visible only while there is text, which is what OnFireEvent checks before
            // starting a new message.
            marquequeGO.gameObject.SetActive(contentStr != string.Empty);
        }
        else
            FFileLogger.Log("marqueueGo is null");
        return contentStr;
    }

    string GetBroadcastContent(CSBroadcast broadcast)
    {
        string content = FTableMgr.BytesToString(ref broadcast.szContent);
        // Source-1 text is only tinted, iColor 1 choosing one colour and any other value the
        // other; sources 2 to 15 are put into pop message templates 2001 to 2015, and unknown
        // sources keep the raw text.
        if (broadcast.chSrc == 1)
        {
            if (broadcast.iColor == 1)
            {
                content = "[a0dafe]" + content + "[-]";
            }
            else
            {
                content = "[ffff00]" + content + "[-]";
            }
        }
        else
        {
            switch (broadcast.chSrc)
            {
                case 2:
                    {
                        // '|'-separated payload: every segment but the last forms the highlighted
                        // name and the last segment is the second argument; with fewer than two
                        // segments the raw text is kept.
                        string[] conts = content.Split('|');
                        if (conts.Length >= 2)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2001), "[ccff00]" + GetBroadcastName(conts) + "[-]", "[ff19fc]" + conts[conts.Length - 1] + "[-]");
                        }
                    }
                    break;
                case 3:
                    {
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2002), "[ccff00]" + content + "[-]");
                    }
                    break;
                case 4:
                    {
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2003), "[ccff00]" + content + "[-]");
                    }
                    break;
                case 5:
                    {
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2004), "[ccff00]" + content + "[-]");
                    }
                    break;
                case 6:
                    {
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2005), "[ccff00]" + content + "[-]");
                    }
                    break;
                case 7:
                    {
                        string[] conts = content.Split('|');
                        if (conts.Length >= 2)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2006), "[ccff00]" + GetBroadcastName(conts) + "[-]", conts[conts.Length - 1]);
                        }
                    }
                    break;
                case 8:
                    {
                        string[] conts = content.Split('|');
                        if (conts.Length >= 2)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2007), "[ccff00]" + GetBroadcastName(conts) + "[-]", "[ff19fc]" + conts[conts.Length - 1] + "[-]");
                        }
                    }
                    break;
                case 9:
                    {
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2008), "[ccff00]" + content + "[-]");
                    }
                    break;
                case 10:
                    {
                        // Sources 10 to 14 split on spaces and pass the leading tokens by
                        // position; too few tokens leaves the raw text unchanged.
                        string[] conts = content.Split(' ');
                        if (conts.Length >= 2)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2009), conts[0], conts[1]);
                        }
                    }
                    break;
                case 11:
                    {
                        string[] conts = content.Split(' ');
                        if (conts.Length >= 3)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2010), conts[0], conts[1], conts[2]); 
                        }
                        break;
                    }
                case 12:
                    {
                        string[] conts = content.Split(' ');
                        if (conts.Length >= 2)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2011), conts[0], conts[1]);
                        }
                        break;
                    }
                case 13:
                    {
                        string[] conts = content.Split(' ');
                        if (conts.Length >= 3)
                        {
                            // The third token is turned into a grade name by FCompetitionMgr
                            // before formatting.
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2012), conts[0], conts[1], FCompetitionMgr.Instance.GetGradeName(conts[2]));
                        }
                        break;
                    }
                case 14:
                    {
                        string[] conts = content.Split(' ');
                        if (conts.Length >= 3)
                        {
                            content = string.Format(FTableMgr.Instance.GetPopMsgStr(2013), conts[0], conts[1], FCompetitionMgr.Instance.GetGradeName(conts[2]));
                        }
                        break;
                    }
                case 15:
                    {
                        // Unlike sources 2, 7 and 8 there is no segment count check: text without
                        // '|' gives an empty name and the whole text as the second argument.
                        string[] conts = content.Split('|');
                        content = string.Format(FTableMgr.Instance.GetPopMsgStr(2015), "[ccff00]" + GetBroadcastName(conts) + "[-]", "[ff19fc]" + conts[conts.Length - 1] + "[-]");
                    }
                    break;
                default:
                    FFileLogger.Log("Invaild braodcast source:" + broadcast.chSrc);
                    break;
            }
        }
        return content;
    }

    string GetBroadcastName(string[] cont)
    {
        string broadcastName = string.Empty;
        // Joins every segment except the last with no separator, e.g. {"Ab", "c", "Sword"} gives
        // "Abc"; a single segment gives an empty name.
        for (int index = 0; index < cont.Length - 1; index++)
        {
            broadcastName += cont[index];
        }
        return broadcastName;
    }
}
