/*
 * Shows or hides an award-box button for each sub-level slot of a team PVE level map, with
 * sub-level ids counted up from LevelId. While enabled it listens for the drops-refresh event. On
 * enable it requests drop details the level manager does not yet hold and sets each box from the
 * details already cached.
 */
using UnityEngine;
using protocol;

public class FPVETeamLevelMap : MonoBehaviour, IEventListener
{
	public FPVETeamSubLevelInfo[] info;
	int levelId;
	/// <summary>
	/// Setting the id also renumbers every non-null slot: with LevelId 500 and three slots, they
	/// get 500, 501 and 502.
	/// </summary>
	public int LevelId
	{
		get{ return levelId; }
		set{
			levelId = value;
			for(int i=0;i<info.Length;i++)
			{
				if(info[i] != null)
				{
					info[i].subLevelId = levelId + i;
				}
			}
		}
	}
	
	public int GetListenerPriority(uint eventKey)
	{
        return -1;
	}

	void OnEnable()
	{
		AttachEvent();
		Invoke ("DelayRequestData",0.1f);
		RefreshAwardBoxState();
	}

	void DelayRequestData()
	{
		// Zero or negative ids request nothing, and ids already in the cache are skipped, so
		// enabling again does not resend those requests.
		if (levelId > 0) {
			for (int i=0; i<info.Length; i++) {
				int teamSubLevelId = levelId + i;
				if (!FGameRoot.Instance.levelMgr.dicTeamPveDropDetail.ContainsKey (teamSubLevelId)) {
					FGameRoot.Instance.levelMgr.HandleTeamPveDropDetailReq (teamSubLevelId);
				}
			}
		}
	}

	void OnDisable()
	{
		DetachEvent();
	}
	
	public void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh);
	}
	
	public void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh);
	}
	
	public bool OnFireEvent(uint key, object param1, object param2)
	{
		switch(key)
		{
		case LobbyUIEventDefs.Lobby_TeamPve_DropsRefresh:
			RefreshAwardBoxState();
			break;
		}
		return false;
	}

	void RefreshAwardBoxState()
	{
		for (int i=0; i < info.Length; i++) {
			if(FGameRoot.Instance.levelMgr.dicTeamPveDropDetail.ContainsKey(levelId + i))
			{
				// A box is shown only when its drop list is non-empty; a slot with no cached entry
				// keeps its current state.
				bool isShow = FGameRoot.Instance.levelMgr.dicTeamPveDropDetail[levelId + i].SubDropIdList.Length > 0 ? true : false;
				if (info [i] != null && info[i].btnAwardBox != null)
				{
					info[i].btnAwardBox.SetActive(isShow);
				}
			}
		}
	}
}
