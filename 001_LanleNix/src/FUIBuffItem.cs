/*
 * One buff icon slot in the UI: it shows a buff's icon and, for non-negative buffs, fills a
 * cooldown sprite until the buff's time runs out, when the slot hides itself.
 */
using UnityEngine;

public class FUIBuffItem : MonoBehaviour {

    public UISprite buffIcon ;
    public UISprite cd;
    public int bufferID ;
    public GameObject buffGo;
    public TweenPosition bufTweenPos;

    private bool isStartCD = false;
    /// <summary>
    /// cdTime is the full duration in seconds and leftTime what remains; lastDisableTime is the
    /// Time.time at which the slot was disabled mid-countdown, and 0 otherwise.
    /// </summary>
    private float cdTime = 0f;
    private float leftTime = 0f;
    private float disableCurTime = 0f;
    private float lastDisableTime = 0f;
    	
    void Start () 
    {

	}

    void OnEnable()
    {
        // Time spent disabled is subtracted on re-enable, so a 5 s buff disabled for 3 s resumes
        // with 2 s left, or hides if its time has run out.
        if (isStartCD && lastDisableTime > 0f)
        {
            leftTime = leftTime - (Time.time - lastDisableTime);
            if (leftTime < 0)
            {
                HideBuff();
                return;
            }
            lastDisableTime = 0f;
        }
    }

    void OnDisable()
    {
        if (isStartCD)
        {
            lastDisableTime = Time.time;
        }
    }
	
	void Update () 
    {

        if (isStartCD)
        {
            leftTime -= Time.deltaTime;
            if (leftTime < 0f)
            {
                HideBuff();
                return;
            }
            if (cd)
            {
                // The fill grows from 0 to 1: with cdTime 5 and 2 s left it is 0.6.
                cd.fillAmount = (cdTime - leftTime) / cdTime;
            }
        }
	}

    public void ShowBuff(tdrStruct.ResBuffCfg resBuffCfg)
    {
        if (null == buffIcon || null == resBuffCfg || null == buffGo)
        {
            return;
        }
        buffIcon.enabled = false;
        buffIcon.spriteName = FTableMgr.BytesToString(ref resBuffCfg.szIconName);
        buffIcon.enabled = true;
        if (cd)
        {
            cd.fillAmount = 0;
            if (resBuffCfg.iType != (int)BufflOverlyingRule.Negative)
            {
                // iCDTime is in milliseconds, so 5000 becomes 5 s. The countdown needs a cd
                // sprite, and negative buffs get none, so they stay until HideBuff.
                cdTime = resBuffCfg.iCDTime / 1000f;
                leftTime = cdTime;
                isStartCD = true;
            }
        }

        bufferID = resBuffCfg.iID;
        lastDisableTime = 0f;
        if (bufTweenPos)
        {
            bufTweenPos.ResetToBeginning();
            bufTweenPos.PlayForward();
        }
        buffGo.SetActive(true);  
    }

    public void HideBuff()
    {
        bufferID = 0;
        leftTime = 0f;
        isStartCD = false;
        if (cd)
        {
            cd.fillAmount = 1;
        }
        lastDisableTime = 0f;
        if (buffGo)
        {
            buffGo.SetActive(false);
        }
    }

    public bool IsShowing()
    {
        if (buffGo)
        {
            return buffGo.activeSelf;
        }
        return false;
    }
}
