/*
 * Draws one slot in the substitute screen. Its look follows TeammateGID and IsLock. UpdateInfo
 * shows an open slot: empty with the add icon when TeammateGID is 0, otherwise with the
 * mercenary's head icon. Lock closes the slot and blocks clicks. FUIAlternateLansquenet sets
 * TeammateGID and chooses which of the two to call.
 */
using UnityEngine;
public class FUIAlternateBottomSlot : MonoBehaviour
{
    /// <summary>
    /// 佣兵的头像显示，佣兵GUID为0时不显示
    /// </summary>
    public UITexture headIcon;

    /// <summary>
    /// 佣兵解锁的提示，目前只在替补界面使用
    /// </summary>
    public UISprite lockIcon;

    /// <summary>
    /// 没有佣兵显示新增的图标
    /// </summary>
    public UISprite addIcon;

    /// <summary>
    /// 佣兵昵称显示
    /// </summary>
    public UILabel nameLabel;

    /// <summary>
    /// 底图是所有东西的父类，目前只设计可以切换选中的状态
    /// </summary>
    public UISprite background;

    /// <summary>
    /// 可升级的提示原点
    /// </summary>
    [Tooltip("可升级的提示原点")]
    public UISprite redPoint;

    /// <summary>
    /// 在替补中的索引
    /// </summary>
    [Tooltip("在替补中的索引")]
    public int alternateIndex;

    /// <summary>
    /// 替补佣兵可解锁提示
    /// </summary>
    [Tooltip("替补佣兵可解锁提示")]
    public GameObject unlockTips;

    /// <summary>
    /// 名字的背景框
    /// </summary>
    public UISprite nameBg;

    /// <summary>
    /// Cached in Start; until then it is null, and UpdateInfo and Lock leave the collider
    /// untouched.
    /// </summary>
    BoxCollider boxCollider;
    [HideInInspector]
    public int TeammateGID;
    [HideInInspector]
    public bool IsLock;
    
    void Start () 
	{
        boxCollider = this.gameObject.GetComponent<BoxCollider>();
        redPoint.gameObject.SetActive(false);
	}

    public void UpdateInfo()
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = true;
        }
        IsLock = false;
        lockIcon.gameObject.SetActive(false);
        unlockTips.gameObject.SetActive(false);
        if (TeammateGID == 0) {
            headIcon.gameObject.SetActive(false);
            addIcon.gameObject.SetActive(true);
            redPoint.gameObject.SetActive(false);
        }
        else {
            headIcon.gameObject.SetActive(true);
            addIcon.gameObject.SetActive(false);
            redPoint.gameObject.SetActive(false);

            FTempLansquenetData t_data = FLansquenetManager.Instance.FindLansquenetData(TeammateGID);
            // If no data is found for the GID, the head icon keeps whatever texture it had.
            if (t_data != null)
            {
                FUICommon.SetItemIcon(t_data.resId, headIcon);
            }
        }
    }

    public void Lock()
    {
        // Clearing the GID makes a locked slot look empty to callers; IsLock is what tells the two
        // apart.
        TeammateGID = 0;
        if (boxCollider != null)
        {
            // With the collider off, NGUI click events no longer reach the slot.
            boxCollider.enabled = false;
        }
        IsLock = true;

        headIcon.gameObject.SetActive(false);
        lockIcon.gameObject.SetActive(true);
        addIcon.gameObject.SetActive(false);
        redPoint.gameObject.SetActive(false);
        unlockTips.gameObject.SetActive(false);
    }	

    /// <summary>
    /// 当前佣兵是否可以升级
    /// </summary>
    /// <returns> </returns>
    bool IsTeammateCanUpgrade()
    {
        return false;
    }
}
