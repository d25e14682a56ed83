/*
 * Drives the end-of-level win screen as a chain of seven child panels under this object, shown one
 * at a time. Start registers the menu with the player's HUD, hides itself and every panel, and
 * caches the loot items, the intro label and the cancel button. ShowMenu then shows the first
 * panel and starts its tweens. Each button handler hides the current panel and shows the next, so
 * the panels are reached in their numbered order. The loot panel takes two item clicks, tracked in
 * lootPhase, before the result panel appears, and its cancel button loads the loading scene.
 */
using UnityEngine;


public class FLevelWinMenu : MonoBehaviour
{
	
	private const string menuPath1 = "1_WinTips";
	private const string menuPath2 = "2_LevelUp";
	private const string menuPath3 = "3_Award1";
	private const string menuPath4 = "4_Award2";
	private const string menuPath5 = "5_WinMenu";
	private const string menuPath6 = "6_Loot";
	private const string menuPath7 = "7_LootResult";
	
	/// <summary>
	/// Child that carries the TweenScale and TweenAlpha played when the win tips first appear.
	/// </summary>
	private const string animateTipsPath = "1_WinTips/AnchorCenter/Background/WinTips";
	
	/// <summary>
	/// Items holds the clickable loot slots Item1 to Item5. ItemsShow holds sprites with the same
	/// names, and a slot's sprite name is copied from its counterpart when the slot is picked.
	/// </summary>
	private const string lootItemsPath = "6_Loot/AnchorCenter/Items";
	private const string itemPath1 = "6_Loot/AnchorCenter/Items/Item1";
	private const string itemPath2 = "6_Loot/AnchorCenter/Items/Item2";
	private const string itemPath3 = "6_Loot/AnchorCenter/Items/Item3";
	private const string itemPath4 = "6_Loot/AnchorCenter/Items/Item4";
	private const string itemPath5 = "6_Loot/AnchorCenter/Items/Item5";
	private const string itemIconPath1 = "6_Loot/AnchorCenter/ItemsShow/Item1";
	private const string itemIconPath2 = "6_Loot/AnchorCenter/ItemsShow/Item2";
	private const string itemIconPath3 = "6_Loot/AnchorCenter/ItemsShow/Item3";
	private const string itemIconPath4 = "6_Loot/AnchorCenter/ItemsShow/Item4";
	private const string itemIconPath5 = "6_Loot/AnchorCenter/ItemsShow/Item5";
	private const string lootIntroPath = "6_Loot/AnchorCenter/Background/Intro";
	private const string lootCancelBtnPath = "6_Loot/AnchorCenter/BtnCancel";
	
	private Transform items;
	private TweenScale itemsScale;
	private UILabel lootIntro;
	private Transform lootCancelBtn;
	
	/// <summary>
	/// Starts at the enum's default value. OnItemClicked moves it from FIRST to SECOND and nothing
	/// here resets it, so the two-click sequence happens once per instance.
	/// </summary>
	private LootPhase lootPhase;
	
	/// <summary>
	/// Guards LoadFrontEnd so that repeated cancel clicks start only one scene load.
	/// </summary>
	private bool frontEndLoaded = false;
    // Use this for initialization
    void Start()
    {
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.levelWinMenu = this;
		}
		
		// The menu stays inactive until ShowMenu, and the rest of Start still runs after this
		// call.
		gameObject.SetActive(false);
		
		// Every panel is moved to the menu's origin, so whatever offsets they have in the scene,
		// they all overlap at the same spot when shown.
		Vector3 pos = Vector3.zero;
		transform.localPosition = pos;
		SetUIPosition(menuPath1, pos);
		SetUIPosition(menuPath2, pos);
		SetUIPosition(menuPath3, pos);
		SetUIPosition(menuPath4, pos);
		SetUIPosition(menuPath5, pos);
		SetUIPosition(menuPath6, pos);
		SetUIPosition(menuPath7, pos);
		
		SetUIVisible(menuPath1, false);
		SetUIVisible(menuPath2, false);
		SetUIVisible(menuPath3, false);
		SetUIVisible(menuPath4, false);
		SetUIVisible(menuPath5, false);
		SetUIVisible(menuPath6, false);
		SetUIVisible(menuPath7, false);
		
		// Items is used without a null check, so this child must exist and carry a TweenScale. It
		// stays hidden until OnItemShowEnd.
		items = transform.FindChild(lootItemsPath);
		itemsScale = items.GetComponent<TweenScale>();
		items.gameObject.SetActive(false);
		
		Transform lootil = transform.FindChild(lootIntroPath);
		if (lootil != null)
		{
			lootIntro = lootil.GetComponent<UILabel>();
		}
		
		lootCancelBtn = transform.FindChild(lootCancelBtnPath);
		if(lootCancelBtn != null)
		{
			lootCancelBtn.gameObject.SetActive(false);
		}
    }
	
	/// <summary>
	/// The button handlers below each hide the current panel and show the next: 1 WinTips, 2
	/// LevelUp, 3 Award1, 4 Award2, 5 WinMenu, 6 Loot.
	/// </summary>
	public void OnWinTipsClicked()
	{
		SetUIVisible(menuPath1, false);
		SetUIVisible(menuPath2, true);
	}
	
	public void OnBtnLevelupClicked()
	{
		SetUIVisible(menuPath2, false);
		SetUIVisible(menuPath3, true);
	}
	
	public void OnBtnAward1Clicked()
	{
		SetUIVisible(menuPath3, false);
		SetUIVisible(menuPath4, true);
	}
	
	public void OnBtnAward2Clicked()
	{
		SetUIVisible(menuPath4, false);
		SetUIVisible(menuPath5, true);
	}
	
	public void OnBtnWinMenuClicked()
	{
		SetUIVisible(menuPath5, false);
		SetUIVisible(menuPath6, true);
	}
	
	/// <summary>
	/// Copies the sprite name of the ItemsShow sprite onto the matching clickable slot. A missing
	/// child or a missing UISprite makes it return without any change.
	/// </summary>
	void SetItemIcon(string item, string itemIcon)
	{
		Transform itemChild = transform.FindChild(item);
        if (itemChild == null)
        {
            return;
        }
        UISprite itemSprite = itemChild.GetComponent<UISprite>();
        if (itemSprite == null)
        {
            return;
        }
		
		Transform itemIconChild = transform.FindChild(itemIcon);
        if (itemIconChild == null)
        {
            return;
        }
        UISprite itemIconSprite = itemIconChild.GetComponent<UISprite>();
        if (itemIconSprite == null)
        {
            return;
        }
		
		itemSprite.spriteName = itemIconSprite.spriteName;
	}
	
	/// <summary>
	/// The first click on any slot reveals that slot, sets the intro text to pop message 359 and
	/// shows the cancel button. A second click on any slot, the same one or another, closes the
	/// loot panel and opens the loot result.
	/// </summary>
	void OnItemClicked(string itemPath, string itemIconPath)
	{
		switch(lootPhase)
		{
			case LootPhase.FIRST:
				SetItemIcon(itemPath, itemIconPath);
				lootPhase = LootPhase.SECOND;
				if(lootIntro != null)
				{
					lootIntro.text = FTableMgr.Instance.GetPopMsgStr(359);
				}
				if(lootCancelBtn != null)
				{
					lootCancelBtn.gameObject.SetActive(true);
				}
				break;
			case LootPhase.SECOND:
				SetUIVisible(menuPath6, false);
				SetUIVisible(menuPath7, true);
				break;
			default:
				break;
		}
		
	}
	
	/// <summary>
	/// Each of these five handlers binds one slot to the ItemsShow sprite with the same name.
	/// </summary>
	public void OnItem1_Clicked()
	{
		OnItemClicked(itemPath1, itemIconPath1);
	}
	
	public void OnItem2_Clicked()
	{
		OnItemClicked(itemPath2, itemIconPath2);
	}
	
	public void OnItem3_Clicked()
	{
		OnItemClicked(itemPath3, itemIconPath3);
	}
	
	public void OnItem4_Clicked()
	{
		OnItemClicked(itemPath4, itemIconPath4);
	}
	
	public void OnItem5_Clicked()
	{
		OnItemClicked(itemPath5, itemIconPath5);
	}
	
	/// <summary>
	/// The flag is set before the asynchronous load of Level_Loading, so any later call returns
	/// early instead of starting a second load.
	/// </summary>
	void LoadFrontEnd()
	{
		if(frontEndLoaded)
		{
			return;
		}
		frontEndLoaded = true;
		FFileLogger.Important("FLevelWinMenu LoadLevel Level_Loading");
    	Application.LoadLevelAsync("Level_Loading");
	}
	
	public void OnLootCancelBtnClicked()
	{
		LoadFrontEnd();
	}
	
	/// <summary>
	/// Activates the menu object first, then shows the win tips panel with its tweens.
	/// </summary>
	public void ShowMenu()
	{
		gameObject.SetActive(true);
		
		ShowWinTips();
	}
	
	/// <summary>
	/// The tweens are enabled only if the tips child has both a TweenScale and a TweenAlpha. If
	/// either is missing, the panel shows without animation.
	/// </summary>
	void ShowWinTips()
	{
		SetUIVisible(menuPath1, true);
		
		Transform animateTips = transform.FindChild(animateTipsPath);
        if (animateTips == null)
        {
            return;
        }
        TweenScale scale = animateTips.GetComponent<TweenScale>();
        if (scale == null)
        {
            return;
        }
		
		TweenAlpha alpha = animateTips.GetComponent<TweenAlpha>();
		if(alpha == null)
		{
			return;
		}
		
		scale.enabled = true;
		alpha.enabled = true;
	}
	
	/// <summary>
	/// Resolves the path relative to this object and does nothing when the child is absent.
	/// SetUIPosition, EnableTweenScale and SetUIScale follow the same pattern.
	/// </summary>
	void SetUIVisible(string uiPath, bool isVisible)
	{
		Transform ui = transform.FindChild(uiPath);
        if (ui == null)
        {
            return;
        }

        ui.gameObject.SetActive(isVisible);
	}
	
	void SetUIPosition(string uiPath, Vector3 pos)
	{
		Transform ui = transform.FindChild(uiPath);
        if (ui == null)
        {
            return;
        }

        ui.localPosition = pos;
	}

	void EnableTweenScale(string tweenPath)
	{
		Transform tween = transform.FindChild(tweenPath);
        if (tween == null)
        {
            return;
        }
        TweenScale scale = tween.GetComponent<TweenScale>();
        if (scale == null)
        {
            return;
        }
		
		scale.enabled = true;
	}
	
	void SetUIScale(string uiPath, Vector3 scale)
	{
		Transform ui = transform.FindChild(uiPath);
        if (ui == null)
        {
            return;
        }

        ui.localScale = scale;
	}
	
	/// <summary>
	/// Shows the loot slots and starts their scale tween. Returns without effect if Start did not
	/// cache both the slots and the tween.
	/// </summary>
	public void OnItemShowEnd()
	{
		if(items == null || itemsScale == null)
		{
			return;
		}
		items.gameObject.SetActive(true);
		itemsScale.enabled = true;
	}
}
