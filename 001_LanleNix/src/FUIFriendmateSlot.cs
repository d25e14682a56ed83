/*
 * A slot in a scrollable friend-mate strip that centers itself on Start when it is marked as the
 * start slot. Centering prefers a UICenterOnChild found in the parents. If there is none, it
 * springs a clipped parent UIPanel to the slot's position.
 */
using UnityEngine;

public class FUIFriendmateSlot : MonoBehaviour
{
    public FUIFriendInfoPanel UIFriendPanel;
    // 前一个结点
    public FUIFriendmateSlot PreFriendSlot;
    // 下一个结点
    public FUIFriendmateSlot NextFriendSlot;
    // 海报
    public UISprite SpritePoster;
    // 1行侠2奇兵
    public int SlotType;
    public bool IsStartSlot;

    [HideInInspector]
    public int FriendmateGID;

    private UIPanel mPanel;
    private UICenterOnChild mCenter;

    void Start()
    {
        // Both lookups run once in Start, so a CenterOn call made before Start finds neither and
        // does nothing.
        mCenter = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);

        if (IsStartSlot)
        {
            CenterOn();
        }
    }

    void OnClick()
    {

    }

    public void CenterOn()
    {
        if (mCenter != null)
        {
            // A disabled centering component ends the call without trying the panel fallback.
            if (mCenter.enabled)
            {
                mCenter.CenterOn(transform);
            }
        }
        else if (mPanel != null && mPanel.clipping != UIDrawCall.Clipping.None)
        {
            // Springs the panel toward the slot's position in panel-local space at strength 6.
            SpringPanel.Begin(mPanel.cachedGameObject, mPanel.cachedTransform.InverseTransformPoint(transform.position), 6f);
        }
    }
}
