/*
 * Shows the VIP level-up popup with the new level and replays its child tweens every time it
 * opens. Awake registers it on FFrontEndHUD, collects the tweens and disables them, so they run
 * only when Show resets and enables them. The goto button enters the recharge state if needed and
 * opens the recharge panel on the VIP view for the stored level. Both buttons then call
 * popUIMgr.Update.
 */
using UnityEngine;

public class FVipLevelUp : MonoBehaviour
{

	public UILabel vipLevel;

	public GameObject btnGoto;

	public GameObject btnOK;

    private UITweener[] tweens;



    /// <summary>
    /// 当前vip等级
    /// </summary>
    private int curVipLv;

	// Use this for initialization
    void Awake()
    {
        FFrontEndHUD.Instance.vipLevelUp = this;
        UIEventListener.Get(btnGoto).onClick = OnBtnClick;
        UIEventListener.Get(btnOK).onClick = OnBtnClick;

        tweens = gameObject.GetComponentsInChildren<UITweener>();
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].enabled = false;
            }
        }
    }
    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.vipLevelUp = null;
        }
    }

	private void OnBtnClick(GameObject btn)
	{
		if (btn == btnGoto)
		{
            if (!FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
            {
                FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), "VipUp");
            }
            if (FFrontEndHUD.Instance._rechargeDiamondPanel != null)
            {
                // Mirrors the panel's VIP button, but passes this popup's level and 0 instead of
                // the player's level and total recharge.
                FFrontEndHUD.Instance._rechargeDiamondPanel.viewVipRight.Show(curVipLv, 0);
                FFrontEndHUD.Instance._rechargeDiamondPanel.viewRecharge.Hide();
                FFrontEndHUD.Instance._rechargeDiamondPanel.btnVip.SetActive(false);
                FFrontEndHUD.Instance._rechargeDiamondPanel.btnRecharge.SetActive(true);
            }
        }
		else if (btn == btnOK)
		{

		}
		
		FGameRoot.Instance.popUIMgr.Update();
	}

    public void Show(int vipLevel)
    {
        curVipLv = vipLevel;
        this.vipLevel.text = vipLevel.ToString();
        gameObject.SetActive(true);
        if (tweens != null)
        {
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].ResetToBeginning();
                tweens[i].enabled = true;
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
