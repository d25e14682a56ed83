/*
 * Shows a boss panel after a delay and then tracks the boss's health. Init stores the boss id,
 * delay and count, and fills the slider, icon and count label from the boss pawn. Update is not
 * called by Unity because this is not a component, so whoever holds the object must call it. It
 * adds frame time until the delay passes, activates the panel, and then refreshes the slider each
 * frame. Show and Hide only flip the flag that gates Update.
 */
using System;
using UnityEngine;


[Serializable]
public class BossInfo
{
    public GameObject objectBossInfo;
    public UITexture textureBossIcon;
    public UISlider sliderBossHp;
    public UILabel bloodNumLabel;


    [HideInInspector]
    public bool isShowBossInfo = false;

    [HideInInspector]
    public ushort showBossID = 0;

    [HideInInspector]
    public float delayShowTime = 0;

    [HideInInspector]
    public int bloodNum = 0;

    /// <summary>
    /// Frame time gathered toward delayShowTime. Only Reset zeroes it, so an Init without a Reset
    /// first keeps counting from time already gathered.
    /// </summary>
    float totalDelatTime = 0;

    private bool hasDelayShow = false;

    /// <summary>
    /// Returns an empty string when the table manager, its soldier table, or a record for the
    /// pawn's npcResId is missing.
    /// </summary>
    private string GetPawnIconName(FPawn bot)
    {
        string iconName = string.Empty;

        FTableMgr tbMgr = FTableMgr.Instance;
        if (tbMgr == null || tbMgr.soldierBaseTable == null)
        {
            return iconName;
        }

        tdrStruct.ResSoldierBase resInfo = tbMgr.soldierBaseTable.FindRecord(bot.npcResId);
        if (resInfo == null)
        {
            return iconName;
        }
        iconName = FTableMgr.BytesToString(ref resInfo.szIconID).ToString();

        return iconName;
    }

    public void Init(ushort bossID, float delayShowTime, int bloodNum = 0)
    {
        this.showBossID = bossID;

        this.delayShowTime = delayShowTime;

        this.bloodNum = bloodNum;

        // If no pawn has this id, the new id, delay and count stay stored, but isShowBossInfo is
        // left unchanged and nothing is drawn.
        FPawn bot = FGameManager.Instance.TeamPVEBotMgr.FindBotPawn(showBossID);
        if (bot == null)
        {
            return;
        }

        if (sliderBossHp)
        {
            // The float cast keeps the ratio fractional: Health 300 of maxHealth 1200 gives 0.25.
            sliderBossHp.value = bot.Health / (float)bot.maxHealth;
        }

        if (textureBossIcon)
        {
            textureBossIcon.gameObject.SetActive(false);
            string iconName = GetPawnIconName(bot);
            FUICommon.SetItemIconByName(textureBossIcon, iconName);
            textureBossIcon.gameObject.SetActive(true);
        }

        if (bloodNumLabel != null)
        {
            // A count of 3 shows "x3"; zero or a negative count hides the label.
            if (this.bloodNum > 0)
            {
                bloodNumLabel.gameObject.SetActive(true);
                bloodNumLabel.text = string.Format("x{0}", this.bloodNum);
            }
            else
            {
                bloodNumLabel.gameObject.SetActive(false);
            }
        }
        isShowBossInfo = true;
        hasDelayShow = false;
    }

    public void Reset()
    {
        if (objectBossInfo != null)
        {
            objectBossInfo.SetActive(false);
        }
        isShowBossInfo = false;
        showBossID = 0;
        delayShowTime = 0;
        totalDelatTime = 0;

        if (objectBossInfo)
        {
            objectBossInfo.SetActive(false);
        }

        if (sliderBossHp)
        {
            sliderBossHp.value = 1.0f;
        }
    }

    public void Update()
    {
        if (isShowBossInfo && showBossID > 0)
        {
            if (!hasDelayShow)
            {
                totalDelatTime += Time.deltaTime;
                // The comparison is strict, so with a delay of 0 the panel appears on the first
                // frame with a positive deltaTime.
                if (totalDelatTime > delayShowTime)
                {
                    hasDelayShow = true;
                    if (objectBossInfo != null)
                    {
                        objectBossInfo.SetActive(true);
                    }
                }
            }
            else
            {
                if (objectBossInfo && sliderBossHp)
                {
                    FPawn bot = FGameManager.Instance.TeamPVEBotMgr.FindBotPawn(showBossID);
                    if (bot)
                    {
                        sliderBossHp.value = bot.Health / (float)bot.maxHealth;
                    }
                }
                else
                {
                    // Without the panel or the slider there is nothing to refresh, so showing
                    // stops and the id is cleared, which also makes Show do nothing until the next
                    // Init.
                    isShowBossInfo = false;
                    showBossID = 0;
                }
            }
        }
    }

    public void Show()
    {
        if (showBossID > 0)
        {
            isShowBossInfo = true;
        }
    }

    public void Hide()
    {
        // Only stops Update; a panel that is already active stays visible.
        isShowBossInfo = false;
    }
}
