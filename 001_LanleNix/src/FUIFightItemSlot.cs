/*
 * Drives one fight-item slot widget. SetSlotInfo switches which child widgets are visible for the
 * empty, locked or item state, and fills the icon sprite name and count text only in the item
 * state. OnClick reports the slot's SlotIndex to whatever is subscribed to onClickSlotEvent. Each
 * widget reference is checked before use, so a slot prefab may leave any of the four unassigned.
 */
using UnityEngine;

public class FUIFightItemSlot : MonoBehaviour
{
    public delegate void SlotClickDelegate(int index);
    /// <summary>
    /// Must be assigned before a click reaches OnClick, which invokes it directly.
    /// </summary>
    public SlotClickDelegate onClickSlotEvent;
    public enum UIItemSlotState
    {
        ISS_NONE = 0,
        ISS_LOCK = 1,
        ISS_ITEM = 2
    }

    public int SlotIndex;
    public UISprite SpriteICON;
    public UISprite SpriteNullICON;
    public UISprite SpriteLockICON;
    public UILabel LabelCount;
    /// <summary>
    /// Holds the last state passed to SetSlotInfo, stored even when it is outside the three known
    /// values.
    /// </summary>
    [HideInInspector]
    public UIItemSlotState mSlotState;

    void Start()
    {
    }

    /// <summary>
    /// icon and count are only applied in the ISS_ITEM branch, so callers may pass anything for
    /// them in the other states.
    /// </summary>
    public void SetSlotInfo(UIItemSlotState state, int GID, string icon, int count)
    {
        mSlotState = state;
        if (mSlotState == UIItemSlotState.ISS_NONE)
        {
            if (SpriteICON)
            {
                SpriteICON.gameObject.SetActive(false);
            }
            if (LabelCount)
            {
                LabelCount.gameObject.SetActive(false);
            }
            if (SpriteNullICON)
            {
                SpriteNullICON.gameObject.SetActive(true);
            }
            if (SpriteLockICON)
            {
                SpriteLockICON.gameObject.SetActive(false);
            }
        }
        else if (mSlotState == UIItemSlotState.ISS_LOCK)
        {
            if (SpriteICON)
            {
                SpriteICON.gameObject.SetActive(false);
            }
            if (LabelCount)
            {
                LabelCount.gameObject.SetActive(false);
            }
            if (SpriteNullICON)
            {
                SpriteNullICON.gameObject.SetActive(false);
            }
            if (SpriteLockICON)
            {
                SpriteLockICON.gameObject.SetActive(true);
            }
        }
        else if (mSlotState == UIItemSlotState.ISS_ITEM)
        {
            if (SpriteICON)
            {
                SpriteICON.gameObject.SetActive(true);
                SpriteICON.spriteName = icon;
            }
            if (LabelCount)
            {
                LabelCount.gameObject.SetActive(true);
                LabelCount.text = count.ToString();
            }
            if (SpriteNullICON)
            {
                SpriteNullICON.gameObject.SetActive(false);
            }
            if (SpriteLockICON)
            {
                SpriteLockICON.gameObject.SetActive(false);
            }
        }
        else
        {
            // Reached only for values cast into the enum outside 0 to 2. No widget visibility
            // changes here, so the slot keeps its previous look.
            FDebug.LogWarning("FUIFightItemSlot index=" + SlotIndex.ToString() + " State is Error.");
        }
    }

    public void OnClick()
    {
        onClickSlotEvent(SlotIndex);
    }
}
