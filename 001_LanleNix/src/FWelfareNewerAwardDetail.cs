/*
 * Shows a detail popup. An optional title gets the day count con (60 by default) formatted into
 * pop message 700599, and an optional content label gets the extra description from the VIP table
 * record for vipLevel. Show activates the popup and Close hides it.
 */
using UnityEngine;

public class FWelfareNewerAwardDetail : MonoBehaviour 
{
	public UILabel title;
	public UILabel content;

	void Start () 
	{
	
	}
	
	public void Show(int vipLevel = 1,int con = 60)
	{
		//活动
		if (title)
		{
			int day = con;
			title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700599),day);
		}
		//vip
		if (content)
		{
			var item = FTableMgr.Instance.vipcfg.FindRecord(vipLevel);
			if (item != null)
			{
				content.text = FTableMgr.BytesToString(ref item.szAdditionalDecri);
			}
		}
		
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
