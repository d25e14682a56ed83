/*
 * Three award popups that render through HUD panels. FPopUITaskAward takes one of seven award
 * sources, each through its own constructor, and Show sends whichever one is set to the matching
 * SetData overload of taskAwardPanel. FPopUIWishAward reuses taskAwardPanel with two ids, a count
 * and two strings. FPopUIAchieveAward sends an achievement task config to achieveAwardPanel. Each
 * Hide closes its panel only when the HUD and the underscored panel member are present.
 */
using tsf4g_tdr_csharp;
using UnityEngine;

public class FPopUITaskAward : FPopUIBase
{
    protected string title;
    protected tdrStruct.ResNewerGoalCfg newerAward;
    protected tdrStruct.ResOlderGoalCfg olderAward;
    protected protocol.OneTask normalAward;
    protected protocol.CSAwardNotify giftAward;
    protected int resId;
    protected protocol.CrusadeDropUnit expeditionDrop;
    protected protocol.NewyearRewardItem newYearItem;

    /// <summary>
    /// Each constructor fills a single award field and leaves the others null or zero, so Show can
    /// tell which source to render.
    /// </summary>
    public FPopUITaskAward(string title, protocol.OneTask normalAward)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.normalAward = normalAward;
    }

    public FPopUITaskAward(string title, tdrStruct.ResNewerGoalCfg newerAward)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.newerAward = newerAward;
    }

    public FPopUITaskAward(string title, protocol.CSAwardNotify giftAward)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.giftAward = giftAward;
    }

    public FPopUITaskAward(string title, tdrStruct.ResOlderGoalCfg giftAward)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.olderAward = giftAward;
    }

    /// <summary>
    /// No title is stored here, and Show uses the SetData overload that takes only the id. With an
    /// id of 0 there is nothing to render, so Show returns false.
    /// </summary>
    public FPopUITaskAward(int resId)
    {
        this.type = EPopUIType.TaskAward;
        this.resId = resId;
    }

    public FPopUITaskAward(string title, protocol.CrusadeDropUnit drop)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.expeditionDrop = drop;
    }

    public FPopUITaskAward(string title, protocol.NewyearRewardItem item)
    {
        this.type = EPopUIType.TaskAward;
        this.title = title;
        this.newYearItem = item;
    }

    /// <summary>
    /// Drops the references held for display and resets resId to 0.
    /// </summary>
    public override void OnDestroy()
    {
        this.title = null;
        this.newerAward = null;
        this.normalAward = null;
        this.giftAward = null;
        this.resId = 0;
        this.expeditionDrop = null;
        this.newYearItem = null;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        // Sources are tested in a fixed order and the first one set wins: normalAward, newerAward,
        // giftAward, olderAward, a non-zero resId, expeditionDrop, then newYearItem. Every branch
        // fills the same taskAwardPanel and opens it.
        if (normalAward != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, this.normalAward);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (newerAward != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, this.newerAward);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (giftAward != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, this.giftAward);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (olderAward != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, this.olderAward);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (resId != 0)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(this.resId);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (expeditionDrop != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, this.expeditionDrop);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        else if (newYearItem != null)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(title, newYearItem);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }

        // Reached when no source is set, for example an instance built with resId 0; nothing is
        // shown.
        return false;
    }

    /// <summary>
    /// The task and wish popups share taskAwardPanel, so hiding either one closes that shared
    /// panel.
    /// </summary>
    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance._taskAwardPanel)
        {
            FFrontEndHUD.Instance._taskAwardPanel.Hide();
        }
    }
};

/// <summary>
/// Shows a wish reward through the shared taskAwardPanel and needs a non-zero resId to display
/// anything.
/// </summary>
public class FPopUIWishAward : FPopUIBase
{
    protected string title;
    protected string content;
    protected int resId;
    protected int revId;
    protected int num;

    public FPopUIWishAward(string title, int resID, int revID, int num, string content)
    {
        this.type = EPopUIType.Wish;
        this.title = title;
        this.content = content;
        this.resId = resID;
        this.revId = revID;
        this.num = num;
    }

    public override void OnDestroy()
    {
        this.title = null;
        this.content = null;
        this.revId = 0;
        this.num = 0;
        this.resId = 0;
    }

    public override bool Show()
    {
        // A resId of 0 gives false without opening the panel. Otherwise content, resId, revId, num
        // and title go to SetData in that order.
        if (resId != 0)
        {
            FFrontEndHUD.Instance.taskAwardPanel.SetData(content, this.resId, this.revId, this.num, this.title);
            FFrontEndHUD.Instance.taskAwardPanel.Show();
            return true;
        }
        return false;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return;
        }

        if (FFrontEndHUD.Instance._taskAwardPanel)
        {
            FFrontEndHUD.Instance._taskAwardPanel.Hide();
        }
    }
};

/// <summary>
/// Shows an achievement reward through achieveAwardPanel, built from a task config.
/// </summary>
public class FPopUIAchieveAward : FPopUIBase
{
    protected string title;
    protected tdrStruct.ResAchieveTaskCfg achieveAwardCfg;

    public FPopUIAchieveAward(string title, tdrStruct.ResAchieveTaskCfg achieveCfg)
    {
        this.type = EPopUIType.AchieveAward;
        this.title = title;
        this.achieveAwardCfg = achieveCfg;
    }

    public override void OnDestroy()
    {
        this.title = null;
    }

    public override bool Show()
    {
        if (FFrontEndHUD.Instance == null)
        {
            return false;
        }

        // A null config gives false and leaves the panel untouched.
        if (achieveAwardCfg != null)
        {
            FFrontEndHUD.Instance.achieveAwardPanel.SetData(title, achieveAwardCfg);
            FFrontEndHUD.Instance.achieveAwardPanel.Show();
            return true;
        }

        return false;
    }

    public override void Hide()
    {
        if (FFrontEndHUD.Instance == null)
        { return; }

        if (FFrontEndHUD.Instance._achieveAwardPanel)
        {
            FFrontEndHUD.Instance._achieveAwardPanel.Hide();
        }
    }
};
