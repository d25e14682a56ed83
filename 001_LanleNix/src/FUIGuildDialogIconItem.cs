/*
 * Shows one default guild icon by index and, when selected, fires an asynchronous
 * EGVE_GUILD_ICON_SELECT event that carries that index.
 */
using UnityEngine;

public class FUIGuildDialogIconItem : MonoBehaviour 
{
	public UITexture TextureIcon;
	[HideInInspector]
	public int ID;

	public void SetData(int nID)
	{
		ID = nID;
		if (TextureIcon)
		{
			FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(nID));
		}
	}
	
	public void OnSelect()
	{
		FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.EGVE_GUILD_ICON_SELECT, ID);
	}
}
