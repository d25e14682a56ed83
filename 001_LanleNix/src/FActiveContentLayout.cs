/*
 * Shows one activity entry by picking one of three layouts: plain text, text with subtitles, or
 * images. It also shows or hides a goto button. SetData hands the entry to a private setter that
 * does all the switching. The goto button and image clicks from the image layout both end in
 * JumpByUrl, which closes the front-end activity panel when the jump succeeds.
 */
using System;
using UnityEngine;

public class FActiveContentLayout : MonoBehaviour
{
    public FTxtLayout_NoSub TxtNoSubLayout;
    public FTxtLayout_WithSub TxtWithSubLayout;
    public FActiveImgLayout ImgLayout;

    public GameObject GotoBtn;

    #region 数据接口
    FActiveDetal _curActiveDetal;
    public FActiveDetal CurActiveDetal
    {
        get { return _curActiveDetal; }
        private set
        {
            _curActiveDetal = value;
            // A null or unsupported entry hides every layout and the goto button, and returns early.
            if ((null == _curActiveDetal) || (!_curActiveDetal.IsSupport()))
            {
                HideAllContent();
                GotoBtn.SetActive(false);
                return;
            }
            // Text content takes priority when an entry carries both a text list and an image
            // list.
            if (_curActiveDetal.IsTextActive())
            {
                ShowTxtContent();
            }
            else if (_curActiveDetal.IsImgAcive())
            {
                ShowImgContent();
            }
            else
            {
                HideAllContent();
            }

            // The goto button follows whether the entry's GotoUrl is valid, whichever layout was
            // chosen.
            GotoBtn.SetActive(FActiveUrlJumper.CheckUrlVaild(_curActiveDetal.GotoUrl));
        }
    }
    public void SetData(FActiveDetal activeDetal)
    {
        CurActiveDetal = activeDetal;
    }
    #endregion

    #region 外部接口
    public void Close()
    {
        HideAllContent();
    }

    private void HideAllContent()
    {
        TxtNoSubLayout.gameObject.SetActive(false);
        TxtWithSubLayout.gameObject.SetActive(false);
        ImgLayout.gameObject.SetActive(false);
    }

    public void ShowTxtContent()
    {
        ImgLayout.gameObject.SetActive(false);

        // Exactly one text block with an empty subtitle uses the simpler layout, fed with the
        // entry title and that block. Two blocks, or one block with a subtitle, go to the subtitle
        // layout with the whole list.
        if ((1 == _curActiveDetal.TxtActive.Count) &&
            (string.IsNullOrEmpty(_curActiveDetal.TxtActive[0].SubTitle)))
        {
            TxtWithSubLayout.gameObject.SetActive(false);
            TxtNoSubLayout.gameObject.SetActive(true);
            FTxtActiveDetal temp = _curActiveDetal.TxtActive[0];
            TxtNoSubLayout.SetData(
                _curActiveDetal.Title,
                temp.Content,
                temp.ContentPivot);
        }
        else
        {
            TxtNoSubLayout.gameObject.SetActive(false);
            TxtWithSubLayout.gameObject.SetActive(true);
            TxtWithSubLayout.SetData(
                _curActiveDetal.Title,
                _curActiveDetal.TxtActive);
        }
    }

    public void ShowImgContent()
    {
        TxtNoSubLayout.gameObject.SetActive(false);
        TxtWithSubLayout.gameObject.SetActive(false);
        ImgLayout.gameObject.SetActive(true);
        ImgLayout.SetData(_curActiveDetal.ImgActive);
    }
    #endregion

    #region 事件监听
    /// <summary>
    /// The button is only made active for a non-null entry whose GotoUrl passes CheckUrlVaild, as
    /// set in the CurActiveDetal setter.
    /// </summary>
    public void OnGoToBtnClicked()
    {
        JumpByUrl(_curActiveDetal.GotoUrl);
    }

    private void JumpByUrl(string url)
    {
        // The activity panel is closed only when the jump reports success; a failed jump leaves
        // everything open.
        if (FActiveUrlJumper.GotoUrl(url))
        {
            FFrontEndHUD.Instance.ActivePanel.OnCloseBtnClicked();
        }
    }
    #endregion

    #region 系统消息
    void Awake()
    {
        // Image clicks reuse the same jump-and-close path as the goto button; OnDestroy removes
        // this delegate again.
        ImgLayout.OnUrlClickedListener = JumpByUrl;
    }

    void OnDestroy()
    {
        ImgLayout.OnUrlClickedListener = null;
    }
    #endregion
}
