// Stand-in for NGUI's UIImageButton (the game's UI plug-in): a button that swaps its sprite for normal, hover, pressed and disabled.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public bool isEnabled
	{
		get { return NGUITools.IsClickable(this); }
		set
		{
			NGUITools.SetClickable(this, value);
			Show(value ? normalSprite : disabledSprite);
		}
	}

	void Awake()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	void OnEnable()
	{
		Show(isEnabled ? normalSprite : disabledSprite);
	}

	void OnHover(bool isOver)
	{
		if (isEnabled) Show(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		if (isEnabled) Show(pressed ? pressedSprite : normalSprite);
	}

	void Show(string sprite)
	{
		if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
	}
}
