/*
 * Drives a chapter download panel that is either hidden or shows a lock view, a
 * prepare-to-download view or a progress view. Awake registers the instance with the front-end HUD
 * and wires the three buttons through Init. SetData picks the visible views from the downloaded,
 * locked and level flags, and SetProgress takes byte counts to update the text and stretch the
 * progress sprite. The download and cancel buttons hand off to the HUD's level panel, so the
 * transfer itself happens outside this class. Init records the sprite's full width, which
 * SetProgress scales against, so Init must run before any progress update.
 */
using UnityEngine;

public class FLevelDownLoad : MonoBehaviour
{
    // 章节标题
    public UILabel chapterTitle;

    // 准备下载提示
    public UILabel prepareTips;

    // 进度界面
    public GameObject processView;

    // 准备下载界面
    public GameObject prepareView;

    // 关卡锁定界面
    public GameObject lockView;

    // 下载按钮
    public GameObject btnDownLoad;

    // 取消按钮
    public GameObject btnCancel;

    // 暂停/继续按钮
    public GameObject btnPaseResume;

    // 进度文本
    public UILabel labProcess;

    // 进度条
    public UISprite imgProcess;

    // 关卡锁定提示
    public UILabel lockTips;

    // 新关卡内容(冒险)
    public UILabel chapNewContent;

    /// <summary>
    /// Toggled only by the pause/resume button; it picks which of two table strings the button
    /// label shows.
    /// </summary>
    private bool isPause = false;
    /// <summary>
    /// Full width of the progress sprite as laid out in the scene, saved by Init before the sprite
    /// is shrunk to zero; SetProgress scales this value by the done fraction.
    /// </summary>
    private int width;

    void Awake()
    {
        // Registration with the HUD happens before the component check, so the HUD holds this
        // panel even when Init returns early on a missing reference.
        FFrontEndHUD.Instance.LevelDownload = this;
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // If any required reference is unassigned, no click handlers are attached and width stays
        // 0, so SetProgress can never widen the bar.
        if (!CheckConpoment())
        {
            return;
        }
        UIEventListener.Get(btnDownLoad).onClick = OnBtnDownLoadClick;
        UIEventListener.Get(btnCancel).onClick = OnBtnCancelClick;
        UIEventListener.Get(btnPaseResume).onClick = OnBtnPauseResumeClick;
        // Order matters: the width is read first and then zeroed; swapping the two lines would
        // store 0 and the bar would never grow.
        width = imgProcess.width;
        imgProcess.width = 0;
        isPause = false;
    }

    void OnDestroy()
    {
        UIEventListener.Get(btnDownLoad).onClick = null;
        UIEventListener.Get(btnCancel).onClick = null;
        UIEventListener.Get(btnPaseResume).onClick = null;
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.LevelDownload = null;
        }
    }

    /// <summary>
    /// Checks the serialized references in a fixed order, logs the first null it finds and returns
    /// false at once, so later references are not checked after one fails.
    /// </summary>
    private bool CheckConpoment()
    {
        if (chapterTitle == null)
        {
            FDebug.Log("this.chapterTitle = null");
            return false;
        }
        if (lockTips == null)
        {
            FDebug.Log("this.lockTips = null");
            return false;
        }
        if (processView == null)
        {
            FDebug.Log("this.processView = null");
            return false;
        }
        if (prepareView == null)
        {
            FDebug.Log("this.prepareView = null");
            return false;
        }
        if (lockView == null)
        {
            FDebug.Log("this.lockView = null");
            return false;
        }
        if (btnDownLoad == null)
        {
            FDebug.Log("this.btnDownLoad = null");
            return false;
        }
        if (btnCancel == null)
        {
            FDebug.Log("this.btnCancel = null");
            return false;
        }
        if (btnPaseResume == null)
        {
            FDebug.Log("this.btnPaseResume = null");
            return false;
        }
        if (labProcess == null)
        {
            FDebug.Log("this.labProcess = null");
            return false;
        }
        if (imgProcess == null)
        {
            FDebug.Log("this.imgProcess = null");
            return false;
        }
        return true;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 下载按钮 点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnDownLoadClick(GameObject btn)
    {
        // The level panel is optional; when it is absent the click still switches to the progress
        // view.
        if (FFrontEndHUD.Instance.levelPanel != null)
        {
            FFrontEndHUD.Instance.levelPanel.OnDownLoad();
        }
        // Leaves the prepare view for the progress view locally, right after the request is handed
        // off.
        processView.SetActive(true);
        prepareView.SetActive(false);
    }

    /// <summary>
    /// 取消按钮 点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnCancelClick(GameObject btn)
    {
        if (FFrontEndHUD.Instance.levelPanel != null)
        {
            FFrontEndHUD.Instance.levelPanel.OnDownLoadCancel();
        }
    }

    /// <summary>
    /// 暂停/继续按钮 点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnPauseResumeClick(GameObject btn)
    {
        // The label is read from the button object itself; the flag flips before the text is
        // chosen, so the first click sets isPause to true and shows the first of the two strings.
        UILabel labBtn = btnPaseResume.GetComponent<UILabel>();
        isPause = !isPause;
        if (isPause)
        {
            labBtn.text = FTableMgr.Instance.GetPopMsgStr(317);
        }
        else
        {
            labBtn.text = FTableMgr.Instance.GetPopMsgStr(318);
        }
    }

    /// <summary>
    /// 刷新关卡下载面板
    /// </summary>
    /// <param name="chapterNum">章节ID</param>
    /// <param name="isDownLoaded">是否已下载</param>
    /// <param name="isLocked">是否处于锁定状态</param>
    /// <param name="downSize">需要下载的大小</param>
    /// <param name="enableLv">开启等级不够</param>
    public void SetData(int chapterNum, bool isDownLoaded, bool isLocked, uint downSize = 0, int enableLv = 0)
    {
        // 已下载已解锁 || 开启等级为0
        if (isDownLoaded && !isLocked && enableLv <= 0)
        {
            // A chapter that is downloaded, unlocked and not level-gated hides the whole panel and
            // skips the rest, so the labels keep whatever they showed last.
            Hide();
            return;
        }
        Show();

        // 锁定界面 或 未开启界面
        lockView.SetActive(isLocked || enableLv > 0);

        // The level-format text is used only when the chapter is unlocked but level-gated; a
        // locked chapter gets the other string whether or not it is also gated. Example: isLocked
        // false and enableLv 20 gives the level string filled with "20".
        if (!isLocked && enableLv > 0)
        {
            // XX级开放
            lockTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(319), enableLv.ToString());
        }
        else
        {
            // 功能开发中
            lockTips.text = FTableMgr.Instance.GetPopMsgStr(320);
        }

        // A downloaded chapter only reaches this point when it is locked or level-gated, so only
        // the lock view is left showing.
        if (isDownLoaded)
        {
            // 已解锁但开启等级不够
            prepareView.SetActive(false);
            processView.SetActive(false);
        }
        else
        {
            // 准备下载界面
            prepareView.SetActive(true);
            // downSize is in bytes; dividing by 1048576 gives megabytes with two decimals, e.g.
            // 5242880 becomes "5.00".
            prepareTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(321), (downSize / 1048576f).ToString("F2"));
            processView.SetActive(false);

            // Resets the progress text to zero of the new total so an earlier chapter's value is
            // not shown; the bar width is not reset here.
            labProcess.text = "0/" + (downSize / 1048576f).ToString("F2") + "M";
        }
        // 第?章
        chapterTitle.text = string.Format(FTableMgr.Instance.GetPopMsgStr(302), chapterNum.ToString());
        // 新关卡描述
        string desc = string.Empty;
        // A chapter with no section entry leaves desc empty, which clears the description label.
        if (FSectionMgr.Instance.sectionIndexs.ContainsKey(chapterNum))
        {
            FSectionIndex _sectionInfo;
            FSectionMgr.Instance.sectionIndexs.TryGetValue(chapterNum, out _sectionInfo);
            if (_sectionInfo != null)
            {
                desc = _sectionInfo.desc;
            }
        }
        // chapNewContent is optional and is not part of the component check; Unity's implicit bool
        // test skips it when it is unassigned or destroyed.
        if (chapNewContent)
        {
            chapNewContent.text = desc;
        }
    }

    /// <summary>
    /// Both counts are bytes shown as megabytes; the bar width is width times done over sum.
    /// Example: width 400, done 2097152 of 8388608 gives "2.00/8.00M" and a width of 100.
    /// </summary>
    public void SetProgress(int doneSize, int sumSize)
    {
        labProcess.text = string.Format("{0}/{1}M", (doneSize / 1048576f).ToString("F2"), (sumSize / 1048576f).ToString("F2"));
        // A zero total leaves the bar as it was and avoids dividing by zero.
        if (sumSize > 0)
        {
            imgProcess.width = (int)(width * (doneSize / (float)sumSize));
        }
    }
}
