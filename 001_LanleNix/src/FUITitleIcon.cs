/*
 * Shows tips for one title while the object is pressed, and hides them on release or once the drag
 * since the press passes 20 units on either axis. SetData chooses the title id. Tips come from
 * FFrontEndHUD if it exists, otherwise from the player controller's HUD.
 */
using UnityEngine;
using System;

public class FUITitleIcon : MonoBehaviour
{
    Vector2 dragDelta;
    int mTitleID =0;
    UIEventListener itemEvent;

    public void SetData ( int titleID )
    {
        mTitleID = titleID;
    }
    private void Awake()
    {
        UIEventListener itemEvent = this.gameObject.GetComponent<UIEventListener>();
        if (itemEvent != null)
        {
            itemEvent.onPress = OnItemPress;
            itemEvent.onDrag = OnItemDrag;
        }
    }
    private void OnDestroy()
    {
        if (itemEvent != null)
        {
            itemEvent.onPress = null;
        }
        if (itemEvent != null)
        {
            itemEvent.onDrag = null;
        }
    }
    private void OnItemPress(GameObject go, bool isPressed)
    {
        // Resetting here makes each press start a fresh drag total.
        dragDelta.x = 0;
        dragDelta.y = 0;

        FUIItemTips tips = GetItemTips();
        if (tips == null)
        {
            return;
        }
        if(isPressed)
        {
            if (tips) 
            {
                tips.ShowTitle(mTitleID,go.transform);
            }
        }
        else
        {
            if (tips) 
            {
                tips.Hide();
            }
        }
    }
    private void OnItemDrag(GameObject go, Vector2 delta)
    {

        FUIItemTips tips = GetItemTips();
        if (tips == null || tips.gameObject.activeSelf == false )
        {
            return;
        }
        // Example: steps (15,0) and (6,0) sum to 21 on x, so the tips hide.
        dragDelta += delta;
        if (Math.Abs(dragDelta.x) > 20 ||  Math.Abs(dragDelta.y) > 20)
        {
            tips.Hide();
        }
    }
    private FUIItemTips GetItemTips ()
	{
		if (FFrontEndHUD.Instance != null)
		{
			return FFrontEndHUD.Instance.ItemTips;
		}
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			return FPlayerController.Instance.myHUD.itemTips;
		}
		return null;
	}
}
