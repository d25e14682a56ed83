/*
 * Base for share panels that capture themselves as an image. A subclass's Show calls
 * ResetWaitAction, and Update counts time up to showTime. CutAndShow then captures the screen area
 * between the bottomLeft and upRight markers, passes the texture to the in-game or front-end share
 * interface, and hides the panel. Awake starts every panel inactive.
 */
using UnityEngine;
using System.Collections;

public class FSharePanelBase : MonoBehaviour
{
    public GameObject bottomLeft;
    public GameObject upRight;
    /// <summary>
    /// Seconds between ResetWaitAction and the capture. Subclasses overwrite it from FShareManager
    /// in Awake.
    /// </summary>
    public float showTime = 4f;
    public FShareManager.PanelStyle panelStyle;

    protected float scaleFactor = 0.78f;
    public bool isAction = false;

    protected float interTime = 0;
    /// <summary>
    /// Forwarded unchanged to the share interface's Show.
    /// </summary>
    protected bool isResetShareData = false;

    public virtual void Awake()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // The capture starts once per arming, because interTime stops growing once it reaches
        // showTime. With showTime 4, the frame that pushes it from 3.98 to 4.01 starts CutAndShow,
        // and later frames skip.
        if (isAction)
        {
            if (interTime < showTime)
            {
                interTime += RealTime.deltaTime;
                if (interTime >= showTime)
                {
                    StartCoroutine(CutAndShow());
                }
            }
        }
    }

    public virtual void OnDestroy()
    {

    }

    IEnumerator CutAndShow()
    {
        // Cleared first so that Update cannot start a second capture while this one is waiting.
        isAction = false;
        Rect r = GetScreenRect();
        // The texture matches the capture rectangle, with width and height truncated to whole
        // pixels.
        Texture2D tex = new Texture2D((int)r.width, (int)r.height, TextureFormat.RGB24, false);

        yield return StartCoroutine(FGameRoot.Instance.shareManager.CaptureScreenShotByRect(r, tex, true));

        // InGame panels hand the image to the player HUD's share interface; every other style goes
        // to the front-end HUD's panel.
        if (panelStyle == FShareManager.PanelStyle.InGame)
        {
            if (FPlayerController.Instance.myHUD.shareInterface != null)
            {
                FPlayerController.Instance.myHUD.shareInterface.Show(tex, r, scaleFactor, this, isResetShareData);
            }
        }
        else
        {
            if (FFrontEndHUD.Instance.shareInterfacePanel != null)
            {
                FFrontEndHUD.Instance.shareInterfacePanel.Show(tex, r, scaleFactor, this, isResetShareData);
            }
        }
        // Hide runs only after the end of the frame in which the image was handed over.
        yield return new WaitForEndOfFrame();
        Hide();
    }

    /// <summary>
    /// Converts the two marker positions to screen points and clamps the result to the screen. With
    /// markers at (-10, 20) and (1300, 700) on a 1280x720 screen, x becomes 0, y stays 20, the
    /// width is 1280 and the height is 680. Without both markers the whole screen is used.
    /// </summary>
    protected Rect GetScreenRect()
    {
        Rect rect = new Rect();
        if (this.bottomLeft != null && this.upRight != null)
        {
            Vector3 bottomLeftPoint = this.bottomLeft.transform.position;
            Vector3 upRightPoint = this.upRight.transform.position;
            Vector3 bottomLeftWP = UICamera.mainCamera.WorldToScreenPoint(bottomLeftPoint);
            Vector3 upRightWP = UICamera.mainCamera.WorldToScreenPoint(upRightPoint);
            float bottomLeftWPX = Mathf.Max(0f, bottomLeftWP.x);
            float bottomLeftWPY = Mathf.Max(0f, bottomLeftWP.y);
            float rectWidth = 0f;
            float rectHeight = 0f;
            if (upRightWP.x <= Screen.width)
            {
                rectWidth = upRightWP.x - bottomLeftWPX;
            }
            else
            {
                rectWidth = Screen.width - bottomLeftWPX;
            }
            if (upRightWP.y <= Screen.height)
            {
                rectHeight = upRightWP.y - bottomLeftWPY;
            }
            else
            {
                rectHeight = Screen.height - bottomLeftWPY;
            }
            rect = new Rect(bottomLeftWPX, bottomLeftWPY, rectWidth, rectHeight);

        }
        else
        {
            rect = new Rect(0f, 0f, Screen.width, Screen.height);
        }
        return rect;
    }

    /// <summary>
    /// Arms the countdown from zero and sets FShareManager's share state. Calling it again restarts
    /// the countdown.
    /// </summary>
    protected void ResetWaitAction()
    {
        isAction = true;
        interTime = 0f;
        FShareManager.currentState = FShareManager.SHARESTATE.ALREADY;
    }

    public virtual void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void ShareFriendDone()
    {

    }

    public virtual void ShareSpaceDone()
    {

    }
}
