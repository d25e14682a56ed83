/*
 * Shows a guide tip with a title, an info text and two buttons whose captions and sprites callers
 * fill in through setters; each setter skips a widget that is not assigned. Clicks on either
 * button go to one registered GuidTipListener as a left or right event. An optional click-tip
 * prefab can be attached under each button; it is created the first time it is shown and then
 * re-activated on later calls.
 */
using UnityEngine;

public class FGameGuidTip : MonoBehaviour 
{
    public Transform AssisterIcon;

    public UILabel guidTitleText;

    public UILabel guidInfoText;

	public UILabel btnGuidText1;

	public UILabel btnGuidText2;

	public UISprite SpriteBtnTitle1;

	public UISprite SpriteBtnTitle2;

	public UIButton ButtonLeft;

	public UIButton ButtonRight;

    /// <summary>
    /// Only one listener is kept: RegisterBtnClickEvent replaces any earlier one, and clicks that
    /// come before registration are dropped.
    /// </summary>
    private GuidTipListener btnListener;

    /// <summary>
    /// Holds the tip instance created under the left button, so later show calls reuse it instead
    /// of adding another child.
    /// </summary>
    private GameObject mLeftClickTips;

    private GameObject mRightClickTips;

    void Awake()
    {
        mLeftClickTips = null;
        mRightClickTips = null;
    }

	void Start () 
	{
        
	}

    public void SetSoundIdx(uint value)
    {
        
    }

    public void SetBtnText1(string value)
    {
		// Unity's bool conversion is false for an unassigned or destroyed component, so the text
		// is then not set and nothing is thrown.
		if (btnGuidText1)
		{
			btnGuidText1.text = value;
		}
    }

	public void SetBtnLeftTextSprite(string spriteName)
	{
		if (SpriteBtnTitle1)
		{
			SpriteBtnTitle1.spriteName = spriteName;
		}
	}

    public void SetBtnText2(string value)
    {
		if (btnGuidText2)
		{
			btnGuidText2.text = value;
		}
    }

	public void SetBtnRightTextSprite(string spriteName)
	{
		if (SpriteBtnTitle2)
		{
			SpriteBtnTitle2.spriteName = spriteName;
		}
	}

    public void SetTitle(string value)
    {
		if (guidTitleText)
		{
			guidTitleText.text = value;
		}
    }

    public void SetGuidInfo(string value)
    {
		if (guidInfoText)
		{
			guidInfoText.text = value;
		}
    }

    private void PlaySound()
    {
        
    }

    /// <summary>
    /// Reports the left button to the listener.
    /// </summary>
    public void ClickBtn1()
    {
        if (btnListener != null)
            btnListener.HandleEvent(GuidTipListenerType.LEFT_BUTTON_CLICKED);
    }

    public void ClickBtn2()
    {
        if (btnListener != null)
            btnListener.HandleEvent(GuidTipListenerType.RIGHT_BUTTON_CLICKED);
    }

    public void RegisterBtnClickEvent(GuidTipListener listener)
    {
        btnListener = listener;
    }

    /// <summary>
    /// A null prefab leaves things as they are, even when an instance already exists.
    /// </summary>
    public void ShowLeftBtnClickTips(GameObject prefab)
    {
        if (prefab == null)
            return;
		if (ButtonLeft)
		{
			// Once an instance exists, a different prefab passed later is ignored and the existing
			// instance is shown again.
			if (mLeftClickTips == null)
			{
				mLeftClickTips = NGUITools.AddChild(ButtonLeft.gameObject, prefab);
			}
			else
			{
				mLeftClickTips.gameObject.SetActive(true);
			}
		}
    }

    public void ShowRightBtnClickTips(GameObject prefab)
    {
        if (prefab == null)
            return;
		if (ButtonRight)
		{
			if (mRightClickTips == null)
			{
				mRightClickTips = NGUITools.AddChild(ButtonRight.gameObject, prefab);
			}
			else
			{
				mRightClickTips.gameObject.SetActive(true);
			}
		}
    }
}
