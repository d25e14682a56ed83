/*
 * Builds one chat line from an FChatInfo. SetData picks a channel tag and colour, then builds an
 * NGUI markup string from the sender's title, VIP tag, name and message, and passes it to the text
 * setter. The setter hands the string to FChatLabel and resizes the widget and its collider to the
 * label's height, so height and worldCorners follow the latest text. GetChnDesc writes the
 * curColor field and SetData reads it afterwards, so the channel lookup must run before the line
 * is built. RefreshData runs SetData again with the stored info.
 */
using UnityEngine;

public class FChatItem : MonoBehaviour
{
    public UIWidget widget;
    public FChatLabel chatLabel;
    public UILabel chnLabel;

    public bool enableShowVip = false;
    public FChatInfo info;

    private FChatMgr chatMgr;
    private string curColor = string.Empty;

    void Awake()
    {
        chatMgr = FGameRoot.Instance.chatMgr;
    }

    public string text
    {
        set
        {
            chatLabel.text = value;
            widget.height = chatLabel.height;
            widget.ResizeCollider();
        }
    }

    public int height
    {
        get
        {
            return widget.height;
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            return widget.worldCorners;
        }
    }

    public void SetData(FChatInfo info)
    {
        this.info = info;
        // GetChnDesc runs even when there is no channel label because it sets curColor, which the
        // branches below put into the line.
        if (chnLabel != null)
        {
            chnLabel.text = GetChnDesc(info.chn);
        }
        else
        {
            GetChnDesc(info.chn);
        }

        // System messages and messages with no sender are shown whole in red, with no name, title
        // or VIP tag.
        if (info.chn == EChatChn.System || info.sender == null)
        {
            text = "[ff0000]" + info.text + "[-]";
        }
        else
        {
            string vipSymbol = string.Empty;
            if (enableShowVip)
            {
                vipSymbol = GetGameVipDesc(info.sender.gameVip);
            }
            string titleDesc = string.Empty;
            string label = string.Empty;
            string node = string.Empty;
            
            // Fills titleDesc, node and label from the sender's title; label and node are passed
            // to setspecial later on.
            FTitleManager.Instance.GetTitleChatLabel(info.sender.title, ref titleDesc, ref node, ref label);

            // A sender id of 0 shows the raw message text, with no escaping and no name.
            if(info.sender.id == 0)
            {
                text = info.text;
                return;
            }

            // Escaping stops brackets in names and messages from being read as colour or url tags.
            string senderName = NGUIText.EscapeSymbols(info.sender.name);
            string msgText = NGUIText.EscapeSymbols(info.text);

            if (info.chn != EChatChn.Private)
            {
                // Your own name is plain text; other senders' names become links whose target is m
                // followed by the id, e.g. [url=m42].
                if (info.sender.id == chatMgr.myPlayerId)
                {
                    text = label  + titleDesc + vipSymbol + "[00ff99]" + senderName + "[-]" + curColor + ":" + msgText + "[-]";
                }
                else
                {
                    text = label + titleDesc + vipSymbol + "[00ff99][url=m" + info.sender.id + "]" + senderName + "[/url][-]" + curColor + ":" + msgText + "[-]";
                }

                // setspecial must come after the text is assigned, because the text setter
                // overwrites specialLabel's text.
                if (chatLabel)
                {
                    chatLabel.setspecial(label, node);
                }
            }
            else
            {
                // In private chat the sending player sees a line addressed to the receiver, which
                // shows the receiver id when the name is null; incoming private messages show the
                // sender instead.
                if (chatMgr.myPlayerId == info.sender.id && info.reciver != null)
                {
                    if (info.reciver.name != null)
                    {
                        text = curColor + FTableMgr.Instance.GetPopMsgStr(873) + "[-]" + "[00ff99][url=m" + info.reciver.id + "]" + NGUIText.EscapeSymbols(info.reciver.name) + "[/url][-]" + curColor + FTableMgr.Instance.GetPopMsgStr(875) + "[-]" + curColor + msgText + "[-]";
                    }
                    else
                    {
                        text = curColor + FTableMgr.Instance.GetPopMsgStr(873) + "[-]" + "[00ff99][url=m" + info.reciver.id + "]" + info.reciver.id + "[/url][-]" + curColor + FTableMgr.Instance.GetPopMsgStr(875) + "[-]" + curColor + msgText + "[-]";
                    }
                  
                }
                else
                {
                    text = vipSymbol + "[00ff99][url=m" + info.sender.id + "]" + senderName + "[/url][-]" + FTableMgr.Instance.GetPopMsgStr(874) + curColor + msgText + "[-]";
                }
            }
        }

    }

    public FLabelClick.ParseUrlFunc ParseUrl
    {
        set
        {
            chatLabel.ParseUrl = value;
        }
    }

    public void RefreshData()
    {
        if (info != null)
        {
            SetData(info);
        }
    }

    /// <summary>
    /// Returns the bracketed channel tag and sets curColor to the same colour; for All and unlisted
    /// channels it returns an empty string and curColor keeps its previous value.
    /// </summary>
    private string GetChnDesc(EChatChn chn)
    {
        switch (chn)
        {
            case EChatChn.All:
                break;
            case EChatChn.World:
                curColor = "[f7b35b]";
                return "[f7b35b][" + FTableMgr.Instance.GetPopMsgStr(458) + "][-]";
            case EChatChn.Team:
                curColor = "[7bd346]";
                return "[7bd346][" + FTableMgr.Instance.GetPopMsgStr(204) + "][-]";
            case EChatChn.Private:
                curColor = "[c156ff]";
                return "[c156ff][" + FTableMgr.Instance.GetPopMsgStr(459) + "][-]";
            case EChatChn.System:
                curColor = "[ff0000]";
                return "[ff0000][" + FTableMgr.Instance.GetPopMsgStr(656) + "][-]";
            case EChatChn.PveRoom:
                curColor = "[6bdaff]";
                return "[6bdaff][" + FTableMgr.Instance.GetPopMsgStr(449) + "][-]";
            case EChatChn.PvpRoom:
                curColor = "[6bdaff]";
                return "[6bdaff][" + FTableMgr.Instance.GetPopMsgStr(717) + "][-]";
            case EChatChn.PvpTeam:
                curColor = "[6bdaff]";
                return "[6bdaff][" + FTableMgr.Instance.GetPopMsgStr(718) + "][-]";
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Writes the VIP level as a lowercase hex digit inside braces, so 12 gives {vc}, a
    /// four-character key that FChatLabel can match as a symbol for levels 1 to 15; zero or a
    /// negative level gives an empty string.
    /// </summary>
    private string GetGameVipDesc(int gameVip)
    {
        if (gameVip > 0)
        {
            return "{" + string.Format("v{0:x1}", gameVip) + "}";
        }

        return string.Empty;
    }
}
