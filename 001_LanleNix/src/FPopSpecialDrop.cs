/*
 * Holds a special-drop award (items, item count and drop type) until it is displayed. Show passes
 * them to the player HUD's specialAward panel and opens it, and Hide closes that panel.
 */
using UnityEngine;
using protocol;


public class FPopSpecialDrop : FPopUIBase
{
    public enum EDropType
    {
        TeamPVE = 0,
        Chlg = 1,
    }
    
    private PropItem[] items;
    private int itemCnt;
    private EDropType dropType;

    public FPopSpecialDrop(PropItem[] items, int cnt, EDropType dropType)
    {
        this.type = EPopUIType.SpecialAward;
        this.itemCnt = cnt;
        this.items = items;
        this.dropType = dropType;
    }

    public override bool Show()
    {
        // Returns false without touching the panel when either the player controller or its HUD is
        // missing.
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null)
        {
            return false;
        }

        FPlayerController.Instance.myHUD.specialAward.SetData(items, itemCnt, dropType);
        FPlayerController.Instance.myHUD.specialAward.Show();
        return true;
    }

    public override void Hide()
    {
        if (FPlayerController.Instance == null || FPlayerController.Instance.myHUD == null)
        {
            return;
        }

        FPlayerController.Instance.myHUD.specialAward.Hide();
    }

}
