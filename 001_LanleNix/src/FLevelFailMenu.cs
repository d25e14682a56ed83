/*
 * Runs a two-stage level-fail menu: a tips panel that animates in, then the main menu once the
 * tips are clicked. Start registers this component with the player's HUD when both exist, hides
 * itself and both panels, zeroes their positions and dims the background sprite. ShowMenu
 * reactivates the object and shows the tips.
 */
using UnityEngine;

public class FLevelFailMenu : MonoBehaviour
{
    private const string menuPath1 = "1_FailTips";
    private const string menuPath2 = "2_FailMenu";

    // 动画化显示Tips
    private const string animateTipsPath = "1_FailTips/AnchorCenter/Background/FailTips";

    // 大框下的背景，可改变透明度
    private const string bgBlackPath = "2_FailMenu/AnchorCenter/Background/BgBlack";
    private UISprite bgBlack;

    /// <summary>
    /// These latches are set on the first click and never cleared, so each button acts at most once
    /// per instance.
    /// </summary>
    private bool btnHomeClicked;
    private bool btnRetryClicked;
    
    void Start()    
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {    
            FPlayerController.Instance.myHUD.levelFailMenu = this;
        }

        // Start runs only once, so reactivating the object in ShowMenu does not repeat this setup.
        gameObject.SetActive(false);
        Vector3 pos = Vector3.zero;

        transform.localPosition = pos;
        SetUIPosition(menuPath1, pos);
        SetUIPosition(menuPath2, pos);

        SetUIVisible(menuPath1, false);
        SetUIVisible(menuPath2, false);

        Transform tr = transform.FindChild(bgBlackPath);
        if (tr != null)
        {
            bgBlack = tr.GetComponent<UISprite>();
        }
        if (bgBlack != null)
        {
            // Kept null-guarded because the sprite is only assigned when the child exists with a
            // UISprite.
            bgBlack.alpha = 0.7f;
        }
    }

    // 点击Tips后显示主框
    public void OnFailTipsClicked()
    {
        SetUIVisible(menuPath1, false);
        SetUIVisible(menuPath2, true);
    }

    public void ShowMenu()
    {
        gameObject.SetActive(true);


        ShowFailTips();
    }


    private void ShowFailTips()
    {
        SetUIVisible(menuPath1, true);

        Transform animateTipsTr = transform.FindChild(animateTipsPath);
        if (animateTipsTr == null)
            return;
        TweenScale scale = animateTipsTr.GetComponent<TweenScale>();
        if (scale == null)
            return;
        TweenAlpha alpha = animateTipsTr.GetComponent<TweenAlpha>();
        // Both tweens must exist; if either is missing, neither is enabled and the tips appear
        // without animation.
        if (alpha == null)
            return;

        scale.enabled = true;
        alpha.enabled = true;
    }

    private void SetUIVisible(string uiPath, bool isVisible)
    {
        // The path is relative to this transform; a missing child makes the call do nothing.
        Transform tr = transform.FindChild(uiPath);
        if (tr == null)
            return;

        tr.gameObject.SetActive(isVisible);
    }

    private void SetUIPosition(string uiPath, Vector3 pos)
    {
        Transform tr = transform.FindChild(uiPath);
        if (tr == null)
            return;

        tr.localPosition = pos;
    }

    public void OnBtnHomeClicked()
    {
        if (btnHomeClicked)
            return;

        btnHomeClicked = true;
        
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }

    public void OnBtnRetryClicked()
    {
        if (btnRetryClicked)
            return;

        btnRetryClicked = true;
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
    }
}
