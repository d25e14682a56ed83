/*
 * Sizes and labels one event reward badge. Set hides the count, then either shows the no-reward
 * text at minimum width, or names diamond or gold and widens the background for each digit of the
 * count.
 */
using UnityEngine;

public class FLevelItemIDIP : MonoBehaviour
{
	[Tooltip("奖励类型")]
	public UILabel LabelAwardType;

	[Tooltip("背景图片")]
	public UISprite SpriteBackground;

	[Tooltip("奖励数量")]
	public UILabel LabelAwardCount;

	[Tooltip("文字的单字像素")]
	public int LabelTextSize;

	[Tooltip("显示的最小宽度")]
	public int ItemMinSize;

	/// <summary>
	/// Width is ItemMinSize plus digits times LabelTextSize. With 60 and 10, a count of 150 gives
	/// 90, and the type label sits 40 left of that edge, at x 50.
	/// </summary>
	public void Set(bool isDiamond, int nCount)
	{
		if (this.LabelAwardCount)
		{
			this.LabelAwardCount.gameObject.SetActive(false);
		}
		if (nCount <= 0)
		{
			if (this.SpriteBackground)
			{
				this.SpriteBackground.width = this.ItemMinSize;
			}
			if (this.LabelAwardType)
			{
				this.LabelAwardType.text = FTableMgr.Instance.GetPopMsgStr(779);
				this.LabelAwardType.transform.localPosition = new Vector3(this.SpriteBackground.width - 40f, 0f);
			}
			return;
		}
		if (isDiamond)
		{
			if (this.LabelAwardType)
			{
				this.LabelAwardType.text = FTableMgr.Instance.GetPopMsgStr(776);
			}
		}
		else if (this.LabelAwardType)
		{
			this.LabelAwardType.text = FTableMgr.Instance.GetPopMsgStr(777);
		}
		int bgWidth = this.ItemMinSize;
		if (this.LabelAwardCount)
		{
			this.LabelAwardCount.gameObject.SetActive(true);
			this.LabelAwardCount.text = nCount.ToString();
			bgWidth += this.LabelAwardCount.text.Length * this.LabelTextSize;
		}
		if (this.SpriteBackground)
		{
			this.SpriteBackground.width = bgWidth;
		}
		if (this.LabelAwardType)
		{
			this.LabelAwardType.transform.localPosition = new Vector3(this.SpriteBackground.width - 40f, 0f);
		}
	}
}
