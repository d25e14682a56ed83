/*
 * Builds and shows an in-game share panel. It sets the local player's icon, name and challenge
 * total score beside a friend's icon, name and current-week challenge score. Show stores the
 * friend id, fills the widgets through SetData, restarts every child tweener and then activates
 * the object. Awake gathers and parks those tweeners and registers the panel on the player HUD.
 * OnDestroy undoes that registration and drops the icon textures.
 */
using UnityEngine;
using protocol;
using System.Text;

public class FShareChlgUpFriendPanel : FSharePanelBase
{

    public UITexture iconMainTex;

    public UILabel nameLabel;

    public UILabel scoreLabel;
    

    public UITexture friIconTex;

    public UILabel friNameLabel;

    public UILabel friScoreLabel;

    /// <summary>
    /// Friend whose data SetData reads. Show sets it before each fill, and it is zero until the
    /// first Show.
    /// </summary>
    private ulong friendId = 0;

    /// <summary>
    /// Every UITweener under this object, collected once in Awake. Show rewinds and enables them so
    /// the animation replays from the start on each show.
    /// </summary>
    private UITweener[] twns;
    void SetData()
    {
        ResetWaitAction();

        MSDKUserMgr.Instance.GetSelfIcon(ref iconMainTex);
        if (FGlobalPlayerData.Instance.AccountInfo != null && nameLabel != null)
        {
            nameLabel.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
        }
        scoreLabel.text = FGlobalPlayerData.Instance.ChlgTotalScore.ToString();

        // The friend half is filled only when the id is a current friend. Otherwise the friend
        // widgets keep whatever they held before.
        if ( FFriendSysManager.Instance.IsFriend(friendId)) {
            if ( friIconTex != null )
            {
                // Ids at or below 10000 get the default head icon without a lookup. For example,
                // id 10000 takes the default, while id 10001 is fetched by the string "10001".
                if ( friendId <= 10000 )
                {
                    FUICommon.SetDefaultHeadIcon(friIconTex);
                }
                else
                {
                    MSDKUserMgr.Instance.GetUserIcon(friendId.ToString(), ref friIconTex);
                }
            }

            // A null result leaves the friend name and score untouched. The friend name bytes are
            // decoded as UTF-8 here, while the player's own name goes through
            // FTableMgr.BytesToString.
            protocol.FriendNewBaseInfo friendInfo = FFriendSysManager.Instance.GetFriendById(friendId, false);
            if ( friendInfo != null )
            {
                if ( friNameLabel != null )
                {
                    friNameLabel.text = System.Text.Encoding.UTF8.GetString( friendInfo.stRoleBaseInfo.szName);
                }
                if ( friScoreLabel != null )
                {
                    friScoreLabel.text = friendInfo.stRoleBaseInfo.iChlgCurWkScore.ToString();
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
            for (int i = 0; i < twns.Length; i++) {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.CHLGUP;
        gameObject.SetActive(true);
    }

    public override void Awake()
    {
        // Tweeners are rewound and disabled before base.Awake, so nothing animates until Show
        // turns them back on.
        twns = gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; i++)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }
        base.Awake();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            // Registering on the HUD lets code holding the HUD reach this panel. OnDestroy clears
            // the same field.
            FPlayerController.Instance.myHUD.shareChlgUpFriend = this;
        }
        panelStyle = FShareManager.PanelStyle.InGame;
        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.shareChlgUpFriTime;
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
        gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.shareChlgUpFriend = null;
        }
        // Both textures lose their loaded icons when the panel is destroyed.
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
