/*
 * Fills an in-game share panel that compares the local player's name, icon and weekly multi-player
 * PVE score with one friend's. Awake disables the child tweeners, registers the panel on the
 * player HUD and takes its display time from the share manager. Show stores the friend ID, fills
 * the labels through SetData, restarts the tweeners, records this as the share manager's current
 * panel and activates the object. OnDestroy removes the HUD reference and clears both icon
 * textures.
 */
using System.Text;
using UnityEngine;

public class FSharePVEUpFriendPanel : FSharePanelBase
{
    public UITexture iconMainTex;
    public UILabel nameLabel;
    public UILabel scoreLabel;

    public UITexture friIconTex;
    public UILabel friNameLabel;
    public UILabel friScoreLabel;

    /// <summary>
    /// Show sets this before SetData reads it, and the friend-side widgets are filled only when
    /// this ID passes the friend check.
    /// </summary>
    private ulong friendId;

    private UITweener[] twns;

    /// <summary>
    /// 设置本机玩家数据
    /// </summary>
    private void SetData()
    {
        //等待时间置0
        ResetWaitAction();

        //微信头像
        MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);

        //个人信息
        protocol.RoleProfile ud = FGlobalPlayerData.Instance.AccountInfo;

        //名称
        if (ud != null && nameLabel != null)
        {
            nameLabel.text = FTableMgr.BytesToString(ref ud.szName);
        }

        //本周积分
        scoreLabel.text = FGlobalPlayerData.Instance.MultPVEWeeklyScore.ToString();




        // When the ID is not a friend, the friend icon, name and score keep whatever an earlier
        // show left in them.
        if (FFriendSysManager.Instance.IsFriend(friendId))
        {
            if (friIconTex != null)
            {
                // IDs at or below 10000 get the default head icon. Larger IDs are passed to the
                // user-icon lookup as their decimal string, so 123456 becomes "123456".
                if (friendId <= 10000)
                {
                    FUICommon.SetDefaultHeadIcon(friIconTex);
                }
                else
                {
                    MSDKUserMgr.Instance.GetUserIcon(friendId.ToString(), ref friIconTex);
                }
            }

            protocol.FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(friendId, false);
            if (friendInfo != null)
            {
                if (friNameLabel != null)
                {
                    // The friend's name is decoded as UTF-8 straight from its byte array, while
                    // the local name goes through the table manager's converter.
                    friNameLabel.text = Encoding.UTF8.GetString(friendInfo.stRoleBaseInfo.szName);
                }

                if (friScoreLabel != null)
                {
                    friScoreLabel.text = friendInfo.stRoleBaseInfo.iMultPveCurWkScore.ToString();
                }
            }
        }
    }



    public void Show(ulong friendId)
    {
        this.friendId = friendId;
        SetData();

        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVEUP;
        gameObject.SetActive(true);
    }


    public override void Awake()
    {
        // The tweeners are collected once and left disabled at their start, so nothing animates
        // until Show turns them on.
        twns = this.gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }

        
        base.Awake();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVEUpFriend = this;
        }

        panelStyle = FShareManager.PanelStyle.InGame;

        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.sharePVEUpFriTime;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVEUpFriend = null;
        }

        //破图修复
        if (iconMainTex)
        {
            iconMainTex.mainTexture = null;
        }

        if (friIconTex)
        {
            friIconTex.mainTexture = null;
        }
    }
}
