/*
 * Popup that lists the items a festival chest can drop. Show looks up the chest's key config by
 * resource id through FFestivalManager, wires the close buttons once, and opens only when a config
 * is found. RefreshItemShow then binds the award scroll to the number of positive entries in
 * LootShowList. The HUD holds a reference to this view from Awake until OnDestroy, and the event
 * listener members register nothing and handle no event.
 */
using UnityEngine;
using protocol;

public class FFestivalCanDropView : MonoBehaviour, IEventListener
{
    public GameObject btnClose;
    public FScrollView svAwards;
    public GameObject btnCloseCollider;

    private bool isInit = false;
    private tdrStruct.ResChestToKeyCfg chestToKeyCfg = null;

    private void Awake()
    {
        FFrontEndHUD.Instance.festivalChestCanDropView = this;
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.festivalChestCanDropView = null;
        }
    }

    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public void AttachEvent()
    {
    }

    public void DetachEvent()
    {
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // No events are handled, so every key reports false.
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    private void Init()
    {
        UIEventListener.Get(this.btnClose).onClick = this.OnBtnCloseClick;
        UIEventListener.Get(this.btnCloseCollider).onClick = this.OnBtnCloseClick;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnCloseClick(GameObject btn)
    {
        Hide();
    }

    public void Show(int chestResId)
    {
        // Non-positive ids are rejected before anything is initialised or shown.
        if (chestResId <= 0)
        {
            return;
        }
        // The close button and the background collider get their handlers only on the first valid
        // Show.
        if (!this.isInit)
        {
            Init();
            this.isInit = true;
        }
        
        chestToKeyCfg = FFestivalManager.Instance.FindChestToKeyByResId(chestResId);
        if (chestToKeyCfg == null)
        {
            return;
        }

        gameObject.SetActive(true);
        RefreshItemShow();
    }

    public void RefreshItemShow()
    {
        if (this.svAwards == null)
        {
            return;
        }

        // The scroll is hidden while it is rebound and stays hidden when there is no config.
        svAwards.gameObject.SetActive(false);
        if (chestToKeyCfg == null)
        {
            return;
        }

        int validLootCounts = 0;
        // Only positive ids are counted. For example, LootShowList [101, 205, 0] binds 2 rows.
        for (int i = 0; i < chestToKeyCfg.LootShowList.Length; i++)
        {
            if (chestToKeyCfg.LootShowList[i] > 0)
            {
                validLootCounts++;
            }
        }
        this.svAwards.BindDataSource(validLootCounts, UpdateItemByIndex);
        svAwards.gameObject.SetActive(true);
    }

    void UpdateItemByIndex(Transform item, int index)
    {
        FUIItem fItem = item.GetComponent<FUIItem>();
        // Row index reads LootShowList directly, so row i shows entry i.
        if (fItem != null && chestToKeyCfg != null && index < chestToKeyCfg.LootShowList.Length)
        {
            fItem.SetData(chestToKeyCfg.LootShowList[index]);
        }
    }    
}
