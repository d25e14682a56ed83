/*
 * Displays one row of the ranking panel and acts as a pooled entry. SetData fills either the
 * player's yellow fields (the 01 set) or a friend's blue fields (the 02 set) and marks the row
 * USING, and SetUnuse returns it to the pool. SetRankAdd and setRank change only the rank number
 * shown, while FRankUpChlg drives the exchange, room-in and by-hit tweens.
 */
using UnityEngine;

public class FRankUpChlgItem : MonoBehaviour
{
    public enum PLAYERROLE
    {
        ME,
        OTHERS,
        NULL
    };
    public enum USETAG
    {
        NULL,
        USING
    };
    public GameObject yellowObj;
    public GameObject blueObj;
    public UITexture icon01;
    public UILabel roleName01;
    public UILabel score01;
    public UILabel num01;
    public UITexture icon02;
    public UILabel roleName02;
    public UILabel score02;
    public UILabel num02;
    public TweenPosition twePosEnter;
    public TweenPosition twePosExchange;
    public TweenPosition twePosRoomIn;
    public TweenPosition twePosByHit;
    public TweenScale tweSca;
    public GameObject item;
    public UISprite imgBg;

	//tag
	[HideInInspector]
	public PLAYERROLE playerRole;
    [HideInInspector]
    public USETAG useTag;
    private int rank;
	[HideInInspector]
	public int useOrder = -1;
	
    /// <summary>
    /// Clears names, icons and scores before filling, so fields of the other colour keep no old
    /// data. The yellow branch is taken for role ME or when gid is the player's own id, and reads
    /// everything from the global player data.
    /// </summary>
    public void SetData(ulong gid, int num, int order, PLAYERROLE role = PLAYERROLE.OTHERS)
    {
        rank = num;
        playerRole = role;
        roleName01.text = string.Empty;
        roleName02.text = string.Empty;
        icon01.mainTexture = null;
        icon02.mainTexture = null;
        score01.text = string.Empty;
        score02.text = string.Empty;
        if (playerRole == PLAYERROLE.ME || gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (yellowObj)
            {
                yellowObj.SetActive(true);
            }
            if (blueObj)
            {
                blueObj.SetActive(false);
            }
            if (num01 != null)
            {
                num01.text = rank.ToString();
            }
            
            MSDKUserMgr.Instance.GetSelfIcon(ref icon01);

            protocol.RoleProfile roleProf = FGlobalPlayerData.Instance.AccountInfo;

            if (roleProf != null && roleName01 != null)
            {
                roleName01.text = FTableMgr.BytesToString(ref roleProf.szName);
            }

            if (score01 != null)
            {
                score01.text = FGlobalPlayerData.Instance.ChlgTotalScore.ToString();
            }
        }
        else
        {
            if (yellowObj) 
            {
                yellowObj.SetActive(false);
            }
            if (blueObj)
            {
                blueObj.SetActive(true);
            }
            
			if (num02 != null)
            {
                num02.text = rank.ToString();
            }
            protocol.FriendNewBaseInfo friend = null;
			
            // For a non-friend gid this returns early, leaving the labels cleared; the row is
            // still marked in use.
            if (!FGameRoot.Instance.friendSysManager.IsFriend(gid))
			{
				useTag = USETAG.USING;
				useOrder = order;
				return;
			}
			
			// Ids at or below 10000 get the default head icon instead of a fetched one.
			if (gid <= 10000)
			{
				FUICommon.SetDefaultHeadIcon(this.icon02);
			}
			else
			{
				MSDKUserMgr.Instance.GetUserIcon(gid.ToString(), ref icon02);
			}
			
            friend = FGameRoot.Instance.friendSysManager.GetFriendById(gid,false);
            
            if (friend != null)
            {
                roleName02.text = FTableMgr.BytesToString(ref friend.stRoleBaseInfo.szName);
            }

            if (score02 != null)
            {
                score02.text = FFriendSysManager.Instance.GetFriendById(gid, false).stRoleBaseInfo.iChlgCurWkScore.ToString();
            }
        }
        // Both stay set until SetUnuse.
        useTag = USETAG.USING;
		useOrder = order;
    }

    public void SetRankAdd(int addNum)
    {
        rank += addNum;
        setRank(rank);
    }
    public int getRank()
    {
        return rank;
    }
    /// <summary>
    /// Writes both number labels, so the row shows the rank in whichever colour set is active.
    /// </summary>
    public void setRank(int rank)
    {
        this.rank = rank;
        num01.text = this.rank.ToString();
        num02.text = this.rank.ToString();
    }
    public void SetUnuse()
    {
        useTag = USETAG.NULL;
		useOrder = -1;
    }

    void Start()
    {
    }

    /// <summary>
    /// Drops the texture references when the row is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (icon01 != null)
        {
            icon01.mainTexture = null;
        }
        if (icon02 != null)
        {
            icon02.mainTexture = null;
        }
    }
}
