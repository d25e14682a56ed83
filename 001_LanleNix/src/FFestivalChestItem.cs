/*
 * Drives one chest slot: it shows how many of a chest the player holds, how many of its matching
 * key they hold, and the diamond cost, then sends a request to open one chest by key or by
 * diamonds. RefreshPanel looks up the chest-to-key config and caches the key id, cost and both
 * counts in private fields. The click handlers read only those cached values, so RefreshPanel must
 * run with a chest id before a button press means anything. Awake wires both buy buttons to the
 * same handler and the chest icon to a drop preview.
 */
using UnityEngine;

//数字狂人宝箱面板化
public class FFestivalChestItem : MonoBehaviour {

    //前端数据 宝箱道具id
    public int chestResID;

    public UILabel chestNumLabel;
    public UILabel keyNumLabel;
    public UILabel moneyUseNumLabel;

    public GameObject buyKeyBtn;
    public GameObject buyMoneyBtn;
    public GameObject chestObj;
    private int keyResId;
    private int chestNum;
    private int keyNum;
    private int moneyUseNum;
    void Awake()
    {
        if (buyKeyBtn)
        {
            UIEventListener.Get(buyKeyBtn).onClick = OnBtnBuyClick;
        }
        if (buyMoneyBtn)
        {
            UIEventListener.Get(buyMoneyBtn).onClick = OnBtnBuyClick;
        }

        if (chestObj)
        {
            UIEventListener.Get(chestObj).onClick = OnChestObjClick;
        }
    }
    
    // Use this for initialization
    void Start () {
        
    }

    //宝箱的道具Res id，刷新宝箱数量、钥匙数量以及开启价格
    public void RefreshPanel(int chestResID)
    {
        this.chestResID = chestResID;

        // The config supplies the key id and the diamond price for this chest; the counts are read
        // separately from the manager below.
        tdrStruct.ResChestToKeyCfg GetChestToKeyCfg = FFestivalManager.Instance.FindChestToKeyByResId(this.chestResID);


        if (GetChestToKeyCfg != null)
        {

            keyResId = GetChestToKeyCfg.iKeyId;//宝箱右边的数字是钥匙数量 而不是消耗钥匙数量 
            moneyUseNum = GetChestToKeyCfg.iGemCost; //每个宝箱相应钥匙数需要花费的钻石
        } else {
            // With no config the method stops here, so the labels, buttons and cached counts keep
            // the values of the last successful refresh, or zero if there was none.
            return;
        }
        
        chestNum = FFestivalManager.Instance.GetChestOrKeyNum(this.chestResID);//宝箱的数量
        keyNum = FFestivalManager.Instance.GetChestOrKeyNum(keyResId);//钥匙的数量
        if (chestNumLabel != null)
            chestNumLabel.text = chestNum.ToString();
        if (keyNumLabel != null)
            keyNumLabel.text = keyNum.ToString();
        if (moneyUseNumLabel != null)
            moneyUseNumLabel.text = moneyUseNum.ToString();

        // Only one buy button is visible at a time: holding any key shows the key button, while
        // zero keys shows the diamond button instead.
        if (keyNum > 0)
        {
            if (buyKeyBtn)
            {
                buyKeyBtn.SetActive(true);
            }

            if (buyMoneyBtn)
            {
                buyMoneyBtn.SetActive(false);
            }
         
            
        }
        else
        {
            if (buyKeyBtn)
            {
                buyKeyBtn.SetActive(false);
            }

            if (buyMoneyBtn)
            {
                buyMoneyBtn.SetActive(true);
            }
       
        }
    }

    private void OnBtnBuyClick(GameObject btn)
    {
        // Both buttons come here, and the path is chosen from the cached keyNum, not from which
        // button was clicked.
        if (chestNum <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(335),2.0f); //"宝箱不足"
            return;
        }

        if (keyNum > 0)//如果有钥匙
        {
            //用钥匙开启宝箱 chestResID(宝箱id)  keyResId(钥匙id) 
            FFestivalManager.Instance.HandleFestivalChestOnReq(chestResID, keyResId, 1);
        }
        else
        {
                                               //使用钻石
            if (FGlobalPlayerData.Instance.CheckIsDiamondEnough(moneyUseNum,true,400003))//宝箱的价格以及扣钻界面
            {
                // On the diamond path the diamond resource id takes the key id's place and the
                // cost is passed as the amount, whereas the key path passes an amount of 1.
                FFestivalManager.Instance.HandleFestivalChestOnReq(chestResID, FFestivalManager.DIAMOND_RESID, moneyUseNum);
            }

        }
    }

    private void OnChestObjClick(GameObject btn)
    {
        // The chest drop preview opens only when the HUD and its preview view both exist;
        // otherwise the click does nothing.
        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.festivalChestCanDropView)
        {
            FFrontEndHUD.Instance.festivalChestCanDropView.Show(chestResID);
        }
    }
}
