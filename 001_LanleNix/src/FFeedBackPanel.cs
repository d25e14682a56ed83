/*
 * Lets the player type a message of up to 140 characters, shows how many remain, and sends the
 * text through the MSDK feedback call. Awake registers the panel with the HUD, wires its three
 * buttons and hides it. Each activation sets the top-left return action and clears the input. Two
 * buttons open fixed external pages.
 */
using UnityEngine;

public class FFeedBackPanel : MonoBehaviour
{
    private const int FEEDBACK_NUM = 140;

    public GameObject btnUrl;
    public GameObject btnBBSUrl;

    public GameObject btnSend;
    public UIInput labContent;
    public UILabel labTips;
    
    private void Awake()
    {
        FFrontEndHUD.Instance.feedBackPanel = this;
        UIEventListener.Get(btnUrl).onClick = OnBtnUrlClick;
        UIEventListener.Get(btnBBSUrl).onClick = OnBtnBBSUrlClick;
        UIEventListener.Get(btnSend).onClick = OnBtnSendClick;
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.feedBackPanel = null;
        }
    }

    void Update()
    {
        // Recomputed every frame from the input length, so 30 typed characters show 110. The
        // number is not clamped.
        labTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(482), (FEEDBACK_NUM - labContent.value.Length).ToString());
    }

    private void OnEnable()
    {
        if (null != FFrontEndHUD.Instance.leftTopPanel)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnReturnClick, FTableMgr.Instance.GetPopMsgStr(485), null);
        }
        // Each opening starts with an empty input.
        labContent.value = string.Empty;
        this.gameObject.SetActive(true);
    }

    void OnBtnReturnClick()
    {
        /// 在按钮回调中不是很安全，如果回调过程中销毁了按钮
        /// 可能引发空引用，请在所有回调的最末端进行状态切换
        FFEStateManager.Instance.ExitState();
    }

    private void OnBtnUrlClick(GameObject btn)
    {
        Application.OpenURL("http://game.example");
    }

    private void OnBtnBBSUrlClick(GameObject btn)
    {
        Application.OpenURL("http://forum.example/board-1.html");
    }

    private void OnBtnSendClick(GameObject btn)
    {if (string.Empty == labContent.value)
        {
            // Only an exactly empty string is rejected; whitespace-only text is sent.
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700057), 2.0f, 0, 0);
            return;
        }

        MSDK.Instance.feedback("FenbeVo", labContent.value);

        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700058), 2.0f, 0, 0);

        // The input is cleared after sending, and on the next frame the counter is back at 140.
        labContent.value = string.Empty;
    }
}
