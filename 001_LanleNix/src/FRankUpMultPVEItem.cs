/*
 * One row card in the rank-up animation. SetData fills either the player's yellow side or a
 * friend's blue side and marks the card in use. SetRankAdd and setRank rewrite the shown rank, and
 * SetUnuse frees the card for the owner's pool, which reads useTag to find free cards and drives
 * the card's position tweens.
 */
using UnityEngine;

public class FRankUpMultPVEItem : MonoBehaviour
{
    public enum USETAG
    {
        NULL,
        USING
    }

    public GameObject yellowObj;
    public GameObject blueObj;
    //自己
    public UITexture icon01;
    public UILabel roleName01;
    public UILabel score01;
    public UILabel num01;
    //对方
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

    public enum PLAYERROLE
    {
        ME,
        OTHERS,
        NULL
    }
    public PLAYERROLE playerRole;

    /// <summary>
    /// Set to USING by SetData and back to NULL only by SetUnuse; the pool hands out only NULL
    /// cards.
    /// </summary>
    public USETAG useTag = USETAG.NULL;

    /// <summary>
    /// Shown rank; SetRankAdd changes it relative to its current value.
    /// </summary>
    private int rank;
    public int useOrder = -1;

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

        // The self side is chosen by role or by a matching gid, so the player's gid shows as self
        // even when passed as OTHERS.
        if (PLAYERROLE.ME == playerRole || gid == FGlobalPlayerData.Instance.PlayerGid)
        {
            if (yellowObj)
            {
                yellowObj.SetActive(true);
            }
            if (blueObj)
            {
                blueObj.SetActive(false);
            }

            if (null != num01)
            {
                num01.text = rank.ToString();
            }
            MSDKUserMgr.Instance.GetSelfIcon(ref icon01);
            protocol.RoleProfile profile1 = FGlobalPlayerData.Instance.AccountInfo;
            if (null != profile1 && null != roleName01)
            {
                roleName01.text = FTableMgr.BytesToString(ref profile1.szName);
            }

            if (null != score01)
            {
                score01.text = FGlobalPlayerData.Instance.MultPVEWeeklyScore.ToString();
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

            if (null != num02)
            {
                num02.text = rank.ToString();
            }

            protocol.FriendNewBaseInfo profile = null;
            // Non-friends return early without name or score, but the card is still marked in use
            // so the pool does not hand it out again.
            if (!FGameRoot.Instance.friendSysManager.IsFriend(gid))
            { //判断是否是好友
                useTag = USETAG.USING;
                useOrder = order;
                return;
            }

            // Gids up to 10000 get the default head icon instead of a fetched one.
            if (gid <= 10000)
            {
                FUICommon.SetDefaultHeadIcon(icon02);
            }
            else
            {
                MSDKUserMgr.Instance.GetUserIcon(gid.ToString(), ref icon02);
            }

            profile = FGameRoot.Instance.friendSysManager.GetFriendById(gid, false);


            if (null != profile)
            {
                roleName02.text = FTableMgr.BytesToString(ref profile.stRoleBaseInfo.szName);
            }
            if (null != score02)
            {
                score02.text = FFriendSysManager.Instance.GetFriendById(gid, false).stRoleBaseInfo.iMultPveCurWkScore.ToString();
            }
        }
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

	public void setRank(int rank)
    {
        this.rank = rank;
        // Both number labels get the rank, so whichever side SetData filled shows it.
        num01.text = this.rank.ToString();
        num02.text = this.rank.ToString();
    }

    public void SetUnuse()
    {
        useTag = USETAG.NULL;
        useOrder = -1;
    }

    /// <summary>
    /// Drops the texture references when the card is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (null != icon01)
        {
            icon01.mainTexture = null;
        }
        if (null != icon02)
        {
            icon02.mainTexture = null;
        }
    }
}
