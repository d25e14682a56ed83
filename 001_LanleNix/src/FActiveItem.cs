/*
 * Renders one list row for an activity entry: a title, a tag badge, an icon background with an
 * optional caption, and a selection highlight. Init sets all four properties, and each private
 * setter updates its widgets at once. A click marks the row selected before reporting it through
 * OnClicked. Every widget reference is checked before use, so unassigned widgets are simply
 * skipped.
 */
using System;
using UnityEngine;

public class FActiveItem : MonoBehaviour
{
    public Action<FActiveItem> OnClicked;

    public UILabel TitleLabel;
    #region 成员变量
    public UILabel TagLabel;
    public UISprite TagSprite;
    public UISprite IconBgSprite;
    public UILabel IconContentLabel;
    #endregion

    #region 数据接口
    string _title;
    public string Title
    {
        get { return _title; }
        private set
        {
            _title = value;
            // Unity's object truth test treats an unassigned or destroyed label as false, so the
            // text is then only kept in _title.
            if (TitleLabel)
            {
                TitleLabel.text = _title;
            }
        }
    }

    public GameObject SelectSprite;
    bool _isSelected;
    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            if (SelectSprite)
            {
                SelectSprite.SetActive(_isSelected);
            }
        }
    }

    int _curTagType;
    public int CurTagType
    {
        get { return _curTagType; }
        private set
        {
            _curTagType = value;
            // Tag values outside the four known constants match no case, leaving the label and
            // sprite as an earlier value set them.
            switch (_curTagType)
            {
                case FActiveDetal.LimitTime:
                    if (TagLabel)
                    {
                        TagLabel.gameObject.SetActive(true);
                        // The limited-time label text comes from message table entry 448, while
                        // HOT and NEW use literal text.
                        TagLabel.text = FTableMgr.Instance.GetPopMsgStr(448);
                    }
                    if (TagSprite)
                    {
                        TagSprite.gameObject.SetActive(true);
                        TagSprite.spriteName = "T_bg_post_12";
                    }
                    break;
                case FActiveDetal.Hot:
                    if (TagLabel)
                    {
                        TagLabel.gameObject.SetActive(true);
                        TagLabel.text = "HOT";
                    }
                    if (TagSprite)
                    {
                        TagSprite.gameObject.SetActive(true);
                        TagSprite.spriteName = "T_bg_post_10";
                    }
                    break;
                case FActiveDetal.New:
                    if (TagLabel)
                    {
                        TagLabel.gameObject.SetActive(true);
                        TagLabel.text = "NEW";
                    }
                    if (TagSprite)
                    {
                        TagSprite.gameObject.SetActive(true);
                        TagSprite.spriteName = "T_bg_post_11";
                    }
                    break;
                // None hides both the label and the background sprite. The other three cases turn
                // them back on, so switching from None to another tag restores them.
                case FActiveDetal.None:
                    if (TagLabel)
                    {
                        TagLabel.gameObject.SetActive(false);
                    }
                    if (TagSprite)
                    {
                        TagSprite.gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }

    int _curIconType;
    public int CurIconType
    {
        get { return _curIconType; }
        private set
        {
            _curIconType = value;
            // Only the activity and notice icons show a caption from the message table; the gift
            // icon hides it. Unknown values leave the previous sprite and caption in place.
            switch (_curIconType)
            {
                case FActiveDetal.Active:  // 活动
                    if (IconBgSprite)
                    {
                        IconBgSprite.spriteName = "T_Icon_NEW_05_01";
                    }
                    if (IconContentLabel)
                    {
                        IconContentLabel.gameObject.SetActive(true);
                        IconContentLabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Active_Tips_ID);
                    }
                    break;
                case FActiveDetal.Gift: // 礼包
                    if (IconBgSprite)
                    {
                        IconBgSprite.spriteName = "T_bg_post_08";
                    }
                    if (IconContentLabel)
                    {
                        IconContentLabel.gameObject.SetActive(false);
                    }
                    break;
                case FActiveDetal.Notice: // 公告
                    if (IconBgSprite)
                    {
                        IconBgSprite.spriteName = "T_Icon_NEW_02_01";
                    }
                    if (IconContentLabel)
                    {
                        IconContentLabel.gameObject.SetActive(true);
                        IconContentLabel.text = FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Notice_Tips_ID);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Each setter touches only its own widgets, so the four calls are independent. isSelect
    /// defaults to false, which clears any earlier highlight on a row that is initialised again.
    /// </summary>
    public void Init(string title, int tagType, int iconType, bool isSelect = false)
    {
        Title = title;
        CurTagType = tagType;
        CurIconType = iconType;
        IsSelected = isSelect;
    }
    #endregion

    #region 事件监听
    public void OnActiveItemClicked()
    {
        // The row highlights itself before calling OnClicked; nothing here deselects other rows.
        IsSelected = true;
        if (null != OnClicked)
        {
            OnClicked(this);
        }
    }

    void OnDestroy()
    {
        // Dropping the delegate releases the handler's target along with the destroyed row.
        OnClicked = null;
    }
    #endregion
}
