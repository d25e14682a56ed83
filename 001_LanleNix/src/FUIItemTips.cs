/*
 * Shows a floating tooltip for an item or a title next to a target transform. Awake registers the
 * instance with the front-end HUD and the player HUD when they exist, hooks drop and click on the
 * container to Hide, caches half the panel size and starts hidden. Show and ShowTitle activate the
 * object and move it to the target's world position. CalculatePos then clamps it horizontally
 * inside the panel and places it above or below the target, before the text fields are filled from
 * table data.
 */
using UnityEngine;
public class FUIItemTips : MonoBehaviour
{
    public FUIItem item;
    public UILabel type;
    public UILabel price;
    public UILabel desc;
    public UISprite bg;
    public GameObject container;

    private Vector3 tipsPos;
    /// <summary>
    /// Half-extents of the UI panel in local units, used by CalculatePos as the plus and minus
    /// bounds.
    /// </summary>
    private Vector2 panelSize; 

    /// <summary>
    /// Indexed by item type to give a pop-message ID for the type label. Index 0 is never looked
    /// up, because type 0 leaves the label empty.
    /// </summary>
    int[] typeDesc = { 0,  244,  246,  248,  247,  249, 180,  251,  250 };

    /// <summary>
    /// Vertical gap between the target and the tooltip's edge, in the same local units as the bg
    /// size.
    /// </summary>
    private float itemRange = 40;

    private void Awake()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ItemTips = this;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.itemTips = this;
        }

        UIEventListener.Get(this.container).onDrop = new UIEventListener.ObjectDelegate(this.OnItemDrop);
        UIEventListener.Get(this.container).onClick = new UIEventListener.VoidDelegate(this.OnItemClick);

        panelSize.x = UIRoot.GetAjustWidth() / 2f;
        // Example: manualHeight 640 on a 1280-high screen gives 0.5, and manualWidth 1136 on a
        // 1920-wide screen gives about 0.59. The larger ratio wins, so 0.59 * 1280 / 2 is about
        // 378.
        panelSize.y = Mathf.Max(((float)UIRoot.manualHeight / Screen.height), ((float)UIRoot.manualWidth / Screen.width)) * Screen.height / 2;
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ItemTips = null;
        }
    }

    public void Show(int itemId, Transform targetTran, int revId = 0, int quality = -1)
    {      
        tdrStruct.ResItemInfo itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(itemId);
        if (itemInfo == null) return ;
        this.gameObject.SetActive(true);
        // The position is set in world space, then CalculatePos reads it back as localPosition and
        // clamps it in panel space.
        this.gameObject.transform.position = targetTran.position;
        this.CalculatePos();

        item.SetData(itemId, revId, 0, 0, quality);
        this.price.text = itemInfo.iPrice.ToString();
        // The price text is filled, but its label is hidden.
        price.gameObject.SetActive(false);

        type.text = string.Empty;
        // Types beyond the table leave the label empty. Type 2 with subtype 5 gets its own message
        // instead of the table entry.
        if (itemInfo.iType < typeDesc.Length)
        {
            if (itemInfo.iType == 2 && itemInfo.iSubType == 5)
            {
                type.text = FTableMgr.Instance.GetPopMsgStr(700470);
            }
            else if (itemInfo.iType != 0)
            {
                type.text = FTableMgr.Instance.GetPopMsgStr(typeDesc[itemInfo.iType]);
            }
        }
        

        desc.text = FTableMgr.BytesToString(ref itemInfo.szDescription);
    }

    /// <summary>
    /// Shifts x so the background's half-width stays within plus or minus panelSize.x. It then
    /// places the tooltip itemRange above the target, unless its top would pass panelSize.y, in
    /// which case it goes the same distance below. Example: panel 480 by 320, bg 200 by 100, local
    /// (430, 250): the right edge is 530 &gt; 480, so x becomes 380; valY = 250 + 50 + 40 = 340,
    /// and 340 + 50 &gt; 320, so y = 250 - 50 - 40 = 160.
    /// </summary>
    private void CalculatePos()
    {
        float halfWidth = bg.width / 2f;
        float halfHeight = bg.height / 2f;
        tipsPos = this.gameObject.transform.localPosition;
        float val = tipsPos.x + halfWidth;

        if (val > panelSize.x)
        {
            tipsPos.x -= (val - panelSize.x);
        }

        val = tipsPos.x - halfWidth; 

        if (val < -panelSize.x)
        {
            tipsPos.x -= (val + panelSize.x);
        }

        float valY = tipsPos.y + halfHeight + itemRange;

        if (valY + halfHeight > panelSize.y)
        {
            valY = tipsPos.y - halfHeight - itemRange;
        }
        tipsPos.y = valY;
        this.gameObject.transform.localPosition = tipsPos;
    }

    public void ShowTitle(int titleID, Transform targetTran)
    {
        tdrStruct.ResTitleCfg titleInfo = FTitleManager.Instance.GetTitleLocalCfg(titleID);
        if (titleInfo == null)
            return;
        this.gameObject.SetActive(true);
        this.gameObject.transform.position = targetTran.position;
        this.CalculatePos();

        item.SetDataTitle(titleID);
        price.gameObject.SetActive(false);

        type.text = FTableMgr.Instance.GetPopMsgStr(700589);
        
        desc.text = FTableMgr.BytesToString(ref titleInfo.szRequirement);
    }

    public void Hide()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dropping onto or clicking the tooltip container dismisses it.
    /// </summary>
    private void OnItemDrop(GameObject go1, GameObject go2)
    {
        Hide();
    }

    private void OnItemClick(GameObject go)
    {
        Hide();
    }
}
