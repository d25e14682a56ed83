/*
 * One blacklist row: SetData stores the role id and name, and the remove button asks for
 * confirmation before telling the friend system to unblock that id.
 */
using UnityEngine;

public class FBlacklistItem : MonoBehaviour
{
    public UILabel playerName;
	public GameObject btnRemove;

    /// <summary>
    /// Zero until SetData receives a non-null item; removal sends whatever is stored.
    /// </summary>
    private ulong playerId;

    void Awake()
    {
        UIEventListener.Get(btnRemove).onClick = OnBtnRemoveClick;
		UIEventListener.Get(this.gameObject).onClick = OnItemClick;
	}

    private void OnBtnRemoveClick(GameObject btn)
    {
		//删除
		FPopMsgMgr.Instance.Show(700279, POPMSG_TYPE.OK_NO, string.Empty, OnCheckRemoveFromBlacklist);
    }

	private void OnCheckRemoveFromBlacklist(bool isTrue)
	{
		if(isTrue)
		{
			FGameRoot.Instance.friendSysManager.HandleRemoveFromBlacklistReq(playerId);
		}
	}

	private void OnItemClick(GameObject btn)
	{

	}

	public void SetData(protocol.CSBlackListItem info)
	{
		if( info == null )
		{
			return;
		}
		
		playerId = info.ullRoleId;

		playerName.text = FTableMgr.BytesToString(ref info.szName);
	}
}
