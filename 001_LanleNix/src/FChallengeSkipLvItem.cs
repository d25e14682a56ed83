/*
 * Runs one level node on the challenge-skip track. It holds the rewards for that level and, on
 * request, spawns short-lived floating copies of template objects while passing the amounts to an
 * effect panel. Init loads the amounts and clears the once-only flag, and FlyObjects then launches
 * the rewards. Score goes at once, then challenge money, gold and the item follow on timers, each
 * checking its own amount and target. SetChallengeLevelInfo works on its own, setting the lock
 * visuals and the connecting line sprite from the level state.
 */
using UnityEngine;

public class FChallengeSkipLvItem : MonoBehaviour
{
    [Tooltip(@"未通过关卡所有组件的容器")]
    public UIWidget LockContainer;
    [Tooltip(@"关卡之间的亮线")]
    public UISprite SpriteLine;

    /// <summary>
    /// Lets FlyObjects launch a level's rewards at most once; Awake and Init clear it again.
    /// </summary>
    public bool isFlyedScore = false;
    public int score;
    public int gold;
    public int chlgMoney;
    public int itemResId;
    /// <summary>
    /// FlyObjects sets the score and gold templates to the same object; the gold one only acts as a
    /// null check in FlyGold.
    /// </summary>
    private GameObject flyScoreObj;
    private GameObject flyGoldObj;
    private GameObject flyItemObj;

    /// <summary>
    /// Kept so the delayed Invoke callbacks can still reach the panel after FlyObjects returns.
    /// </summary>
    private FChallengeSkipLvEffectPanel skipLvPanel = null;

    void Awake()
    {
        isFlyedScore = false;
    }

    /// <summary>
    /// 初始化，后续 不要用构造函数参数，因为NGUI自带构造函数
    /// </summary>
    /// <param name="score"></param>
    /// <param name="gold"></param>
    /// <param name="chlgMoney"></param>
    /// <param name="itemResId"></param>
    public void Init(
        int score,
        int gold,
        int chlgMoney,
        int itemResId
    )
    {
        this.score = score;
        this.gold = gold;
        this.itemResId = itemResId;
        this.chlgMoney = chlgMoney;
        isFlyedScore = false;
    }

    /// <summary>
    /// 飘送物
    /// </summary>
    /// <param name="skipLvPanel"></param>
    /// <param name="flyObject"></param>
    /// <param name="flyTex"></param>
    public void FlyObjects(FChallengeSkipLvEffectPanel skipLvPanel, GameObject flyObject, GameObject flyTex)
    {
        // A null flyObject does nothing and leaves the flag false, so a later call can still
        // launch the rewards.
        if (flyObject != null && (!isFlyedScore))
        {
            flyScoreObj = flyObject;
            flyGoldObj = flyObject;
            flyItemObj = flyTex;
            this.skipLvPanel = skipLvPanel;
            FlyScore();
            // Invoke finds these private methods by their name string, so renaming one silently
            // stops its delayed step. The delays are measured from this call: 0.05 s, 0.2 s and
            // 0.5 s.
            Invoke("FlyChlgMoney", 0.05f);
            Invoke("FlyGold", 0.2f);
            Invoke("FlyItem", 0.5f);
            isFlyedScore = true;
        }
    }

    void FlyScore()
    {
        if (flyScoreObj != null && score > 0)
        {
            // The format text comes from the pop-message table, and the score fills argument {0};
            // the panel total is only updated when a score label is flown.
            FlyLabel(flyScoreObj, string.Format(
                    FTableMgr.Instance.GetPopMsgStr(1000012),
                    score
                ));

            if(skipLvPanel != null)
            {
                skipLvPanel.AddScore(score);
            }
        }
    }

    void FlyGold()
    {
        // No visual is spawned for gold; the template only gates whether the panel is credited.
        if(flyGoldObj != null && gold > 0 && skipLvPanel != null)
        {
            skipLvPanel.AddGold(gold);
        }
    }

    void FlyChlgMoney()
    {
        // Unlike the other steps, this one needs no template, only a positive amount and a panel.
        if (chlgMoney > 0 && skipLvPanel != null)
        {
            skipLvPanel.AddChlgMoney(chlgMoney);
        }
    }

    void FlyItem()
    {
        if (flyItemObj != null && itemResId > 0)
        {
            FlyTex(flyItemObj, itemResId);
        }
    }

    void FlyLabel(GameObject flyLabel, string text)
    {
        if (flyLabel != null)
        {
            // The clone shares the template's parent but takes this item's local position, so the
            // float starts at this node within that parent's space.
            GameObject go = Instantiate(flyLabel);
            go.transform.parent = flyLabel.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.Euler(0, 0, 0);
            go.transform.localPosition = this.transform.localPosition;
            go.SetActive(true);

            UILabel uiText = go.GetComponentInChildren<UILabel>();
            if (uiText != null)
            {
                uiText.text = text;
            }
            else
            {
                // With no label, the clone stays hidden, but the Destroy below still removes it.
                go.SetActive(false);
            }

            // The clone is destroyed after 2 seconds whether or not the label was found.
            Destroy(go, 2);
        }
    }

    void FlyTex(GameObject flyTex, int ResId)
    {
        if (flyTex != null)
        {
            GameObject go = Instantiate(flyTex);
            go.transform.parent = flyTex.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.Euler(0, 0, 0);
            go.transform.localPosition = this.transform.localPosition;
            go.SetActive(true);
            UITexture uiTex = go.GetComponentInChildren<UITexture>();
            if (uiTex != null)
            {
                // The icon for the resource id is applied to the clone's texture.
                FUICommon.SetItemIcon(ResId, uiTex, 0, null);
            }
            else
            {
                go.SetActive(false);
            }

            Destroy(go, 2);
        }
    }



    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 设置通关状态
    /// </summary>
    /// <param name="state"></param>
    public void SetChallengeLevelInfo(FChallengeLevelState state)
    {
        // 根据状态设置锁
        if (LockContainer != null)
        {
            // Every state other than Passed keeps the lock visuals shown.
            if (state == FChallengeLevelState.Passed)
            {
                LockContainer.gameObject.SetActive(false);
            }
            else
            {
                LockContainer.gameObject.SetActive(true);
            }
        }

        // 根据状态设置关卡间亮线
        if (SpriteLine)
        {
            // Only InProgress gets the highlighted line; Passed and every other state share the
            // other sprite.
            if (state == FChallengeLevelState.InProgress)
            {
                SpriteLine.spriteName = @"T_BG_tiaozhan_07";
            }
            else
            {
                SpriteLine.spriteName = @"linshi02";
            }
        }
    }
}
