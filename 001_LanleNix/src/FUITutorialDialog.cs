/*
 * Tutorial dialog with a text label and up to two buttons. ShowDialog fills the label, stores the
 * confirm and cancel callbacks, and shows the cancel button only when a cancel callback is given.
 * CloseDialog hides the dialog and drops both callbacks. Clicks go through OnClickConfirm and
 * OnClickCancel, which ignore repeated clicks and run the stored callback 0.3 s later via Invoke.
 * The int overload looks up the text by ID and plays audio keyed by the same ID through the phase
 * set with SetTutorial.
 */
using UnityEngine;

public class FUITutorialDialog : MonoBehaviour 
{
    public delegate void VoidDelegate();                // 点击响应函数

    [Tooltip("对话框的大图标")]
    public UITexture DialogBigIcon = null;

    [Tooltip("小师妹的头像")]
    public Transform AssisterIcon = null;

    [Tooltip("对话框文本")]
    public UILabel TextContainer = null;

    [Tooltip("对话框继续按钮")]
    public UIButton ButtonConfirm = null;

    [Tooltip("对话框再来1次按钮")]
    public UIButton ButtonCancel = null;

    [HideInInspector]
    public VoidDelegate onConfirmCallback = null;       // 点击继续回调
    [HideInInspector]
    public VoidDelegate onCancelCallback = null;        // 点击取消回调

    /// <summary>
    /// Only used to play the dialog's audio. Without it, ShowDialog(int) shows text but plays no
    /// sound.
    /// </summary>
    private FTutorialPhase mTutorial = null;        // 使用对话框的新手教程阶段

    void Start()
    {
 
    }

    void OnDestroy()
    {
        if (mTutorial != null)
        {
            mTutorial = null;
        }
    }

    public void SetTutorial(FTutorialPhase phase)
    {
        mTutorial = phase;
    }

    /// <summary>
    /// Picks one of two texture names from FDefaultValues and loads it. Only an asset that is
    /// present right after Load returns is assigned; otherwise the icon stays unchanged.
    /// </summary>
    public void SetDialogIcon(bool isAssister)
    {
        if(DialogBigIcon)
        {
            string name = FDefaultValues.Instance.GetString("DefaultXiaoshimeiIcon");
            if (!isAssister)
            {
                name = FDefaultValues.Instance.GetString("DefaultZhilangIcon");
            }
            FLoadReq req = FResourceMgr.CreateLoadReq(name, ELoadResType.Default);
            FResourceMgr.Instance.Load(req, false);
            if(req != null && req.asset != null)
            {
                DialogBigIcon.mainTexture = req.asset as Texture;
            }
        }
    }

    public void ShowDialog(int infoID, VoidDelegate confirmCallback, VoidDelegate cancelCallback = null)
    {
        // When the table has no text for the ID, the dialog is not shown and its callbacks stay as
        // they were. The audio lookup below still runs.
        string specStr = FTableMgr.Instance.GetPopMsgStr(infoID);
        if (!string.IsNullOrEmpty(specStr))
        {
            ShowDialog(specStr, confirmCallback, cancelCallback);
        }

        string audio = FDefaultValues.Instance.GetString(infoID.ToString());
        if (!string.IsNullOrEmpty(audio))
        {
            if (mTutorial != null)
            {
                mTutorial.OnPlayAudioClip(audio, false);
            }
        }
    }

    public void ShowDialog(string info, VoidDelegate confirmCallback, VoidDelegate cancelCallback = null)
    {
        this.gameObject.SetActive(true);

        // 设置对话文本
        if (TextContainer)
        {
            TextContainer.text = info;
        }

        // 设置点击响应回调
        onConfirmCallback = confirmCallback;
        onCancelCallback = cancelCallback;

        // 再来一次按钮
        if (cancelCallback == null)
        {
            if (ButtonCancel)
            {
                ButtonCancel.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ButtonCancel)
            {
                ButtonCancel.gameObject.SetActive(true);
            }
        }
    }

    // 关闭对话框
    public void CloseDialog()
    {
        // With the callbacks cleared, a ClickConfirm or ClickCancel that is still pending finds
        // null and does nothing.
        this.gameObject.SetActive(false);

        // 清除点击响应回调
        onConfirmCallback = null;
        onCancelCallback = null;
    }

    // 点击继续按钮
    public void OnClickConfirm()
    {
        // Repeated clicks in the 0.3 s before ClickConfirm runs are ignored, so the callback fires
        // once per delay.
        if (isClickConfirm)
        {
            return;
        }
        isClickConfirm = true;

        Invoke("ClickConfirm", 0.3f);
    }

    private void ClickConfirm()
    {
        isClickConfirm = false;
        // 响应点击事件
        if (onConfirmCallback != null)
        {
            onConfirmCallback();
        }
    }

    // 点击再来1次按钮
    public void OnClickCancel()
    {
        if (isClickCancel)
        {
            return;
        }
        isClickCancel = true;

        Invoke("ClickCancel", 0.3f);
    }

    private void ClickCancel()
    {
        isClickCancel = false;
        // 响应点击事件
        if (onCancelCallback != null)
        {
            onCancelCallback();
        }
    }

    /// <summary>
    /// Set while a delayed click is pending, and cleared when the Invoke target runs.
    /// </summary>
    private bool isClickConfirm = false;
    private bool isClickCancel = false;
}
