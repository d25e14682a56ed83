/*
 * Popup that previews what one weapon yields from decompose or learn (万能炼妖). OnShowRetItems stores
 * the weapon and has FWeaponUtil compute the result into its local return-item list. It binds that
 * list to the scroll view, sets the price and confirm button for learning, fills the tip labels,
 * and slides the panel 336 units left. SetFluidData supplies the fluidResID passed to the learn
 * calculation; it stays 0 until set. OnHideRetItemShow hides the popup and clears isActiveShow.
 */
using UnityEngine;

//返回物品显示弹窗
public class UIPopRetItemShow : MonoBehaviour {
	public UIGrid gdRetItems;
	public FUIButton retItemPrefab;

	//update
	public UISprite spPriceType;
	public UILabel labelPrice;
	public UILabel labelLearnTip;
	public UIButton btnConfirm;
	public Transform transRetItemPos;

	//分解和万能炼妖需要的武器信息
	protected WeaponDetail_TssSdt targetDetail;
	protected int fluidResID;
	/// <summary>
	/// True from a show with a non-null weapon until OnHideRetItemShow.
	/// </summary>
	public bool isActiveShow = false;
	//tween move
	protected TweenPosition tweenPos;

	public UILabel labelRspTip;

	protected bool bAwaked;
	protected Vector3 startPos = Vector3.zero;
	protected Vector3 toPos = Vector3.zero;

    protected Vector3 gridPos;

	//New UI For Weapon Refine
	public FScrollView scrollView;
	//user tweenPostion or not
	public bool bUseUserTween = true;
	// Use this for initialization
	private void Awake()
	{
		if (bAwaked)
		{
			return;
		}
		bAwaked = true;

		if (bUseUserTween)
		{
			tweenPos = GetComponent<TweenPosition>();
			if (tweenPos)
			{
				tweenPos.enabled = false;
			}
		}

	}

	private void Start()
	{
		// Start records the slide target, 336 units left of the scene position, and ResetTweenPos
		// reuses it every time. A first show of the hidden popup calls it before Unity does.
		startPos = gameObject.transform.localPosition;
		toPos = startPos - new Vector3(336f, 0, 0);
	}

	public void OnShowRetItems( WeaponDetail_TssSdt detail, WeaponDecomposeType decomtype, LocalRetItems.LearnType learnType)
	{
		if (!bAwaked)
		{
			Awake();
			Start();
		}

		//detail is null
		if(detail == null)
		{
			// A null weapon returns before activation, leaving the popup as it was and the
			// previous target in place.
			return;
		}

		//Set Active
		gameObject.SetActive(true);
		isActiveShow = true;
		targetDetail = detail;

		//Update Ret Item Show
		UpdateRetItemsShow(decomtype, learnType);
		// The tween is set back to startPos→toPos before playing, so each show slides over the
		// same path wherever the last one ended.
		ResetTweenPos();
		DoTweenPos ();

        //The specific description
		if(labelLearnTip)
		{
			// Gem learning and every other learn type pick different popup message entries; the
			// decompose type picks the reply tip below the same way.
			if(learnType == LocalRetItems.LearnType.Learn_Type_GEM)
			{
                labelLearnTip.text = FTableMgr.Instance.GetPopMsgStr(610);
			}
			else
			{
                labelLearnTip.text = FTableMgr.Instance.GetPopMsgStr(611);
            }
		}

		if(labelRspTip)
		{
			if(decomtype == WeaponDecomposeType.DecomposeTypeDecompose)
			{
                labelRspTip.text = FTableMgr.Instance.GetPopMsgStr(612);
            }
			else
			{
                labelRspTip.text = FTableMgr.Instance.GetPopMsgStr(613);
             }
		}
	}

	private void UpdateRetItemsShow(WeaponDecomposeType type, LocalRetItems.LearnType learnType = LocalRetItems.LearnType.Learn_Type_GOLD)
	{
		int resCode = 0;
		int outCost = 0;
		if(type == WeaponDecomposeType.DecomposeTypeDecompose)//分解
		{
			// Only this call passes true as the third argument; the batch popup passes the default
			// for its first weapon and false for the rest.
			resCode = FWeaponUtil.Instance.HandleWeaponDecompos(targetDetail, out outCost, true);
			if( resCode != 0)
			{
				FFileLogger.Log("[UIPopRetItemShow]::UpdateRetItemsShow Decompose res = "+resCode);
				// A non-zero result is logged, and the list, price and button keep their previous
				// state.
				return;
			}
		}
		else if(type == WeaponDecomposeType.DecomposeTypeLearn)//万能炼妖
		{
			resCode = FWeaponUtil.Instance.HandleWeaponDecomposLearn(targetDetail, learnType, fluidResID, out outCost);			
			if( resCode != 0)
			{
				FFileLogger.Log("[UIPopRetItemShow]::UpdateRetItemsShow  Learn res = "+resCode);
				return;
			}
		}
		else
		{
			// Types other than decompose and learn fill nothing.
			FFileLogger.Log("[UIPopRetItemShow]::UpdateRetItemsShow return ");
			return;
		}
		LocalRetItems retItemInfo = FWeaponUtil.Instance.GetLocalRetItemsInfo();
		if((retItemInfo == null) || (retItemInfo.retItems == null))
		{
			return;
		}

		//slot setting is equal to the local slot count
		int retItemNum = retItemInfo.retItems.Count;
		FFileLogger.Log("[UIPopRetItemShow]::UpdateRetItemsShow retItemNum = "+retItemNum);

		// Rows are filled lazily by SetSlotData from the list FWeaponUtil just computed.
		scrollView.BindDataSource(retItemNum, SetSlotData);
		string priceTypeName = string.Empty;
		string priceNumStr = string.Empty;
		if(type == WeaponDecomposeType.DecomposeTypeLearn)
		{
			// Gem learning shows the diamond sprite with the cost from GetWeaponLearnGEMCost; gold
			// learning shows the gold sprite with the outCost returned by the learn call.
			if(learnType == LocalRetItems.LearnType.Learn_Type_GEM)
			{
				priceTypeName = "T_Icon_Diamond_01";
				priceNumStr = FWeaponUtil.Instance.GetWeaponLearnGEMCost(targetDetail).ToString();
			}
			else if(learnType == LocalRetItems.LearnType.Learn_Type_GOLD)
			{
				priceTypeName = "T_Icon_Gold_01_50x40";
				priceNumStr = outCost.ToString();
			}

			// For any other learn type, both strings stay empty, so the sprite name and price
			// label are cleared.
			if(spPriceType)
			{
				spPriceType.spriteName = priceTypeName;
			} 
			if(labelPrice)
			{
				labelPrice.text = priceNumStr;
			}

			if(btnConfirm)
			{
				// The confirm button shows only for learning; a decompose preview hides it.
				btnConfirm.gameObject.SetActive(true);
			}
		}
		else
		{
			if(btnConfirm)
			{
				btnConfirm.gameObject.SetActive(false);
			}
		}
	}

	private void SetSlotData(Transform item, int index)
	{
		if (item == null)
		{
			return;
		}
		LocalRetItems retItemInfo = FWeaponUtil.Instance.GetLocalRetItemsInfo();
		if((retItemInfo == null) || (retItemInfo.retItems == null))
		{
			return;
		}
		if(index >= retItemInfo.retItems.Count)
		{
			return;
		}
		FUIButton itemBtn = item.gameObject.GetComponent<FUIButton>();
		if (itemBtn == null)
		{
			return;
		}

		LocalRetItemInfo localsetdata = retItemInfo.retItems[index];
		itemBtn.UITextFeildEx = localsetdata.iItemCount.ToString();

		tdrStruct.ResItemInfo resItemInfo = FTableMgr.Instance.itemDescTable.FindRecord( localsetdata.iResID );
		if (resItemInfo != null)
		{
			itemBtn.UIIconPath = FTableMgr.BytesToString(ref resItemInfo.szSmallIconPath);
			//Color
			if (itemBtn.spIndicatorExBk)
			{
				itemBtn.spIndicatorExBk.spriteName = StorageModule.Instance.GetQualityBgImg(resItemInfo.iColor);
			}
			itemBtn.data = resItemInfo.iItemResId;
		}
		else
		{
			itemBtn.UIIconPath = string.Empty;
			itemBtn.data = -1;
		}
	}

	public void SetFluidData( int resid=0)
	{
		// Stored for the next learn preview; the default 0 resets it.
		fluidResID = resid;
	}

	public void DoTweenPos(bool bForward=true)
	{
		if(tweenPos)
		{
			tweenPos.enabled = true;
			if(bForward)
			{
				tweenPos.PlayForward();
			}
			else
			{
				tweenPos.PlayReverse();
			}

		}
	}

	public void ResetTweenPos()
	{
		if(tweenPos)
		{
			// Every show uses a fixed 0.5-second slide; disabling it here keeps it still until
			// DoTweenPos.
			tweenPos.duration = 0.5f;
			tweenPos.enabled = false;
			tweenPos.from = startPos;
			tweenPos.to = toPos;
			tweenPos.ResetToBeginning();
		}

	}

	public void OnHideRetItemShow()
	{
		isActiveShow = false;
		gameObject.SetActive (false);
	}

    protected void SetGridPosition()
	{
		if(gdRetItems)
		{
			gdRetItems.gameObject.transform.localPosition = gridPos;
		}
	}
}
