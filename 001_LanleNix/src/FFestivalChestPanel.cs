/*
 * Front-end panel holding three chest slots, filled in order with the bronze, silver and gold
 * chest ids. Awake registers the panel on the HUD and hides it, and OnDestroy clears that
 * reference.
 */
using UnityEngine;
//数字狂人 前端显示以及信息，不会处理服务器逻辑
public class FFestivalChestPanel : MonoBehaviour {

    public FFestivalChestItem[] items;

	// Use this for initialization
    void Awake()
    {
        if (FFrontEndHUD.Instance != null) FFrontEndHUD.Instance.festivalChestPanel = this;
        gameObject.SetActive(false); 
    }

	void Start () 
    {

	}

    public void Show()//显示出来
    {
        // Show opens nothing unless exactly three slots are assigned, matching the three fixed
        // chest ids RefreshPanel hands out by index.
        if (items == null || items.Length != 3)
        {
            return;
        }
        gameObject.SetActive(true);
        RefreshPanel();//刷新面板显示宝箱信息 钥匙数量 宝箱数量  价格

        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {//左上角设置标题 返回按钮
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnReturn, FTableMgr.Instance.GetPopMsgStr(336));
        }
    }
	
    public void RefreshPanel()
    {
        if (items != null && items.Length == 3)
        {
            if (items[0] != null)
            {
                items[0].RefreshPanel(FFestivalManager.BRONZE_CHEST_RESID);//铜宝箱 表格有  数据内是给的Res id   铜宝箱的id  
            }
            if (items[1] != null)
            {
                items[1].RefreshPanel(FFestivalManager.SILVER_CHEST_RESID);//银宝箱
            }
            if (items[2] != null)
            {
                items[2].RefreshPanel(FFestivalManager.GOLD_CHEST_RESID); //金宝箱
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnReturn()
    {
        // The return button leaves the current front-end state through the state manager rather
        // than calling Hide directly.
        FFEStateManager.Instance.ExitState();
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null) FFrontEndHUD.Instance.festivalChestPanel = null;
    }
}
