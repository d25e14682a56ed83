/*
 * Shows the return items held by FWeaponUtil in a scroll view and slides the panel with its
 * TweenPosition. OnShowRetItems wakes and activates the object, binds the item count to the scroll
 * view with SetSlotData filling each row, then resets and plays the tween. tweenType picks the
 * slide path: 0 computes a slide from the first recorded position, and any other value keeps the
 * from and to already on the tween.
 */
using UnityEngine;

public class UIPopRetBatchItemShow  : MonoBehaviour  {
	public FScrollView scrollView;
	protected TweenPosition tweenPos;
	protected bool bAwaked;
	protected Vector3 startPos = Vector3.zero;
	protected Vector3 toPos = Vector3.zero;
	//store first start position to keep position 
	private Vector3 objStartPos;
	/// <summary>
	/// Set once objStartPos has been captured, so later type-0 resets reuse the first position
	/// instead of wherever the last slide left the panel.
	/// </summary>
	private bool isKeepPosi;

	// Use this for initialization
	private void Awake()
	{
		// Lets OnShowRetItems run this setup on an inactive object without Unity's later Awake
		// repeating it.
		if (bAwaked)
		{
			return;
		}
		bAwaked = true;

		tweenPos = GetComponent<TweenPosition>();
		if (tweenPos)
		{
			// The tween stays disabled so the panel only moves once DoTweenPos enables it.
			tweenPos.enabled = false;
		}
	}

	private void Start()
	{

	}

	public void OnShowRetItems(int tweenType=0)
	{
		if (!bAwaked)
		{
			Awake();
		}
		gameObject.SetActive (true);

		//Update Ret Item Show
		UpdateRetItemsShow();
		ResetTweenPos(tweenType);
		DoTweenPos ();
	}

	private void UpdateRetItemsShow()
	{
		LocalRetItems retItemInfo = FWeaponUtil.Instance.GetLocalRetItemsInfo();
		if((retItemInfo == null) || (retItemInfo.retItems == null))
		{
			return;
		}

		int retItemNum = retItemInfo.retItems.Count;
		FFileLogger.Log("[UIPopRetBatchItemShow]::UpdateRetItemsShow retItemNum = "+retItemNum);
		// The scroll view receives only the count; each row reads its data back through
		// SetSlotData, which fetches the list again and skips indexes past its end.
		scrollView.BindDataSource(retItemNum, SetSlotData);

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
			// With no item table record, the slot shows no icon and carries data -1.
			itemBtn.UIIconPath = string.Empty;
			itemBtn.data = -1;
		}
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

	public void ResetTweenPos(int tweenType=0)
	{
		if (tweenType == 0)
		{
			if (!isKeepPosi)
			{
				objStartPos = gameObject.transform.localPosition;
				isKeepPosi = true;
			}
			startPos = objStartPos;
			// Example: a first position of (100,0,0) gives from (100,0,0) and to (-236,0,0), a
			// slide 336 units left.
			toPos = startPos - new Vector3(336f, 0, 0);
		}
		else
		{
			// Non-zero types keep the tween's own endpoints, so only the duration and the reset
			// below change.
			startPos = tweenPos.from;
			toPos = tweenPos.to;
		}


		if (tweenPos)
		{
			tweenPos.duration = 0.5f;
			// Left disabled after the reset so nothing moves until DoTweenPos turns it on.
			tweenPos.enabled = false;
			tweenPos.from = startPos;
			tweenPos.to = toPos;
			tweenPos.ResetToBeginning();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
