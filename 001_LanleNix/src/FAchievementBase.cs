/*
 * Base record of one achievement, pairing the server state (net) with its table config (cfg).
 * OnCreate files the record into FAchievementMgr's lists according to the server state. OnGetAward
 * checks each award against storage capacity before asking FAchievementMgr to send the reward
 * request, and GetStateDesc formats progress for display.
 */
using protocol;

public abstract class FAchievementBase
{
    public OneAchievement net;
    public tdrStruct.ResAchieveTaskCfg cfg;
    /// <summary>
    /// True for COMPLETE and ERECEIVED records and false otherwise; FAchieveItem uses it to pick
    /// the done look.
    /// </summary>
    public bool state;

    private const int StoreStateFullTemplate = 500018;

    public virtual void OnDestroy()
    {
        cfg = null;
        net = null;
    }

    public virtual void OnCreate(object cf, object ne)
    {
        // ne must be a OneAchievement. Any other type makes net null, and the next line throws.
        net = ne as OneAchievement;
        if (net.chState == (int)TASK_STATE.COMPLETE)
        {
            state = true;
            FAchievementMgr.Instance.AddXunZhang(net.iAchievementID);
        }
        else if ((net.chState == (int)TASK_STATE.ERECEIVED))
        {
            state = true;
            FAchievementMgr.Instance.completeNum++;
            FAchievementMgr.Instance.AddToTopInList(this);
        }
        else
        {
            state = false;
            FAchievementMgr.Instance.listAchievement.Add(this);
        }
        // cfg is assigned after registration, so it is still null while the manager calls above
        // run.
        cfg = cf as tdrStruct.ResAchieveTaskCfg;
    }

    /// <summary>
    /// 领取奖励判断游戏币物品栏是否已经达到上限.如果是PopMsg提示.
    /// </summary>
    public virtual void OnGetAward()
    {
        for (int i = 0; i < cfg.iAwardCount; ++i)
        {
            // Only the first award with a positive id whose storage is full triggers the popup,
            // and the reward request is then not sent. Ids of 0 or less skip the check.
            if (cfg.astAwards[i].iID > 0
                && StorageModule.Instance.IsFullByItemResID(cfg.astAwards[i].iID))
            {
                int type = StorageModule.Instance.GetItemTypeByResID(cfg.astAwards[i].iID);
                int subType = StorageModule.Instance.GetItemSubTypeByResID(cfg.astAwards[i].iID);
                string typeName = StorageModule.Instance.GetTypeNameByType(type,subType);
                string msg = string.Format(FTableMgr.Instance.GetPopMsgStr(StoreStateFullTemplate), typeName); 
                FPopMsgMgr.Instance.Show(msg, POPMSG_TYPE.OK_NO,
                    FTableMgr.Instance.GetPopMsgStr(102),
                    OnCheckIsStorageFullCall, FTableMgr.Instance.GetPopMsgStr(101),
                    FTableMgr.Instance.GetPopMsgStr(208),
                    0, false,null,null);
                return;
            }
        }
        FAchievementMgr.Instance.HandleAchievementRewardReq(net.iAchievementID);
    }
    public virtual string GetStateDesc()
    {
        // Zero or negative progress is shown plainly, as in 0/10. Positive progress wraps the
        // count in an NGUI color tag, as in 3 of 10.
        if (net.iFinishNum <= 0)
        {
            return net.iFinishNum.ToString() + "/" + cfg.iParam1.ToString();
        }
        else
        {
            return "[b5ff00]" + net.iFinishNum.ToString() + "[-]/" + cfg.iParam1.ToString();
        }
    }

    /// <summary>
    /// 物品栏满的处理流程.
    /// </summary>
    private void OnCheckIsStorageFullCall(bool isTrue)
    {
        // A false result from the popup replaces the front-end state with the storage state, in
        // normal mode with major selection; true does nothing.
        if (!isTrue)
        {
            StorageStatePare statePara = new StorageStatePare();
            statePara.SetStorageStatePare(STORAGE_STATE.STATE_NORMAL,
                0,SelectMode.SelectModeMajor);
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), statePara,null);
        }
    }
}
