/*
 * Shows a detail popup for the week card (style 0, as ShowWeekDetail passes) or the month card
 * (any other value). It fills a title and a three-line body from pop-message entries, then
 * activates itself; Close hides it again.
 */
using UnityEngine;

public class FWelfareWMCardDetail : MonoBehaviour 
{
	public UILabel title;
	public UILabel content;
	// Use this for initialization
	void Start () 
	{
	
	}

	
	/// <summary>
	/// Any non-zero style uses the second set of entries. Missing labels are skipped, but the
	/// object is still shown.
	/// </summary>
	public void Show(int style = 0)
	{
		if (title)
		{
			if (style == 0)
			{
				title.text = FTableMgr.Instance.GetPopMsgStr(700519);
			}else
			{
				title.text = FTableMgr.Instance.GetPopMsgStr(700522);
			}
		}
		if (content)
		{
			if (style == 0)
			{
				content.text = FTableMgr.Instance.GetPopMsgStr(700520) + '\n' + FTableMgr.Instance.GetPopMsgStr(700521) + '\n' + FTableMgr.Instance.GetPopMsgStr(700584);
			}else
			{
				content.text = FTableMgr.Instance.GetPopMsgStr(700523)+ '\n' + FTableMgr.Instance.GetPopMsgStr(700524) + '\n' + FTableMgr.Instance.GetPopMsgStr(700585);
			}
			
		}
		gameObject.SetActive(true);
	}
	


	public void Close()
	{
		gameObject.SetActive(false);
	}
}
