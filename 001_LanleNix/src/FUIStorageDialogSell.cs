/*
 * Runs the dialog for selling a number of one stored item. ShowDialog(int) fetches the item's
 * owned count, price, name and color from StorageModule and passes them to the full overload. That
 * overload resets the sell count to 1, fills the labels and shows the object. The player then
 * changes mCurrentCount with single clicks, press-and-hold coroutines that speed up in steps of 10
 * and 100, the max button or typed digits, and each path ends in UpdateView. Confirm asks through
 * an OK/NO popup, and only its callback sends the sale. While enabled, the dialog closes itself
 * through its manager whenever a check-list event fires.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 出售物品的UI对话框
/// </summary>
public class FUIStorageDialogSell : MonoBehaviour, IEventListener
{
    /// <summary>
    /// 道具的名称
    /// </summary>
    [Tooltip("道具的名称")]
    public UILabel LabelPropsName;

    /// <summary>
    /// 道具的拥有数量
    /// </summary>
    [Tooltip("道具的拥有数量")]
    public UILabel LabelPropsCount;

    /// <summary>
    /// 道具的单价
    /// </summary>
    [Tooltip("道具的单价")]
    public UILabel LabelPropsPrice;

    /// <summary>
    /// 道具出售数量
    /// </summary>
    [Tooltip("道具出售数量")]
    public UILabel LabelPropsSellCount;

    /// <summary>
    /// Optional typed entry for the sell count; when assigned it is kept in step with mCurrentCount
    /// by UpdateView and OnTextInput.
    /// </summary>
    public UIInput InputPropsSellCount = null;

    /// <summary>
    /// 道具出售总价格
    /// </summary>
    [Tooltip("道具出售总价格")]
    public UILabel LabelAllPrice;

    /// <summary>
    /// 对话框的尺寸
    /// </summary>
    [Tooltip("对话框的尺寸")]
    public Vector2 DialogSize;

    public delegate void VoidDelegate();
    /// <summary>
    /// 对话框的关闭回调函数
    /// </summary>
    [HideInInspector]
    public VoidDelegate onCloseCallback;

    /// <summary>
    /// Owner used to close this dialog and to move the neighbouring detail dialogs; OnClickClose
    /// and OnFireEvent use it without a null check, so it must be set before either can run.
    /// </summary>
    [HideInInspector]
    public FUIStorageDialogMgr mDialogManager;

    private int mPropsID = 0;

    private int mCurrentCount = 0;

    private int mHaveCount = 0;

    /// <summary>
    /// Used only for the "owned/max" text in ShowDialog; it does not limit the sell count.
    /// </summary>
    private int mHaveMaxCount = 0;

    private int mPropsPrice = 0;

    /// <summary>
    /// How far the count has moved during the current press-and-hold; the long-click steps read it
    /// to decide when to jump by 10 or 100.
    /// </summary>
    private int totalInterNum = 0;

    /// <summary>
    /// Set on release when a hold actually changed the count, so that the next OnClickCountAdd/Sub
    /// call only clears it instead of adding one more step.
    /// </summary>
    private bool isLongClick = false;

    void Awake()
    {
        if (InputPropsSellCount)
        {
            // Every edit of the input box goes through OnTextInput, which filters and clamps it.
            InputPropsSellCount.onChange.Add(new EventDelegate(OnTextInput));
            InputPropsSellCount.keyboardType = UIInput.KeyboardType.NumberPad;
        }
    }

    /// <summary>
    /// Copies mCurrentCount into the label and the input and recomputes the total, for example 12 ×
    /// price 50 shows 600.
    /// </summary>
    private void UpdateView()
    {
       if (LabelPropsSellCount!= null)
        {
            LabelPropsSellCount.text = mCurrentCount.ToString();
        }
        if (InputPropsSellCount)
        {
            InputPropsSellCount.value = mCurrentCount.ToString();
        }

        if(LabelAllPrice != null)
        {
            int price = mCurrentCount * mPropsPrice;
            LabelAllPrice.text = price.ToString();
        }
    }

    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="nResID">显示道具的配置表ID</param>
    /// <returns></returns>
    public bool ShowDialog(int nResID)
    {
        // Returns false without showing anything if either the stored prop or its local item
        // description is missing.
        FBaseProp pProps = StorageModule.Instance.GetBasePropInfoByResID(nResID);
        if (pProps == null)
        {
            return false;
        }

        tdrStruct.ResItemInfo pItemInfo = StorageModule.Instance.GetLocalItemDescByResID(pProps.resID);
        if (pItemInfo == null)
        {
            return false;
        }
        string szItemName = FTableMgr.BytesToString(ref pItemInfo.szItemName);

        // The resource ID doubles as the sale ID, and the table's iNeedCount is passed as the
        // maximum shown after the slash.
        ShowDialog(nResID, szItemName, pProps.count, pItemInfo.iPrice, pItemInfo.iNeedCount, pItemInfo.iColor);
        return true;
    }

    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="nGID">唯一ID</param>
    /// <param name="szName">名称</param>
    /// <param name="nHaveCount">玩家拥有数量</param>
    /// <param name="nPrice">单价</param>
    /// <param name="nHaveMAX">最大携带数量</param>
    /// <param name="iColor">名称颜色</param>
    /// <returns></returns>
    public bool ShowDialog(int nGID, string szName, int nHaveCount, int nPrice, int nHaveMAX, int iColor)
    {
        // Rejects a missing ID or name, or an item the player owns none of, so every shown dialog
        // starts with at least one to sell.
        if (nGID <= 0 || string.IsNullOrEmpty(szName) || nHaveCount < 1) 
        {
            return false;
        }

        isLongClick = false;
        mPropsID = nGID;
        mCurrentCount = 1;
        mHaveCount = nHaveCount;
        mPropsPrice = nPrice;
        mHaveMaxCount = nHaveMAX;

        // Stops any hold still running from an earlier showing so it cannot keep changing the new
        // count; only string-started coroutines stop this way, which is why they are started by
        // name.
        StopCoroutine("SubCountWithDelay");
        StopCoroutine("AddCountWithDelay");

        if (LabelPropsName != null)
        {
            LabelPropsName.text = szName;
            LabelPropsName.color = StorageModule.Instance.GetColorVaule(iColor);
        }

        if (LabelPropsCount != null)
        {
            // With a maximum, the owned count is capped as "999" and the maximum as "999+", so
            // 1500 of 2000 reads "999/999+"; without one, the text is just the count or "999+".
            if (mHaveMaxCount > 0) 
            {
                string maxCount = mHaveMaxCount.ToString();
                if (mHaveMaxCount > 999)
                {
                    maxCount = "999+";
                }
                string propsCount = mHaveCount.ToString();
                if (mHaveCount > 999)
                {
                    propsCount = "999";
                }
                LabelPropsCount.text = propsCount + "/" + maxCount;
            }
            else 
            {
                if (mHaveCount > 999)
                {
                    LabelPropsCount.text = "999+";
                }
                else
                {
                    LabelPropsCount.text = mHaveCount.ToString();
                }
            }

        }

        if (LabelPropsPrice != null)
        {
            LabelPropsPrice.text = mPropsPrice.ToString();
        }

        UpdateView();

        gameObject.SetActive(true);
        return true;
    }

    /// <summary>
    /// Sells everything owned, but never more than 999, the same cap every other input path uses.
    /// </summary>
    public void OnClickCountMax()
    {
        mCurrentCount = mHaveCount;
        if (mHaveCount > 999)
        {
            mCurrentCount = 999;
        }

        UpdateView();
    }

    public void OnPressSlotSub()
    {
        StartCoroutine("SubCountWithDelay");
    }

    /// <summary>
    /// A hold that moved the count leaves totalInterNum above zero, which sets isLongClick; it is
    /// then reset so the next hold starts counting from zero.
    /// </summary>
    public void OnReleaseSlotSub() 
    {
        if (totalInterNum > 0)
        {
            isLongClick = true;
        }
        else
        {
            isLongClick = false;
        }
        totalInterNum = 0;

        StopCoroutine("SubCountWithDelay");
    }

    public void OnPressSlotAdd()
    {
        StartCoroutine("AddCountWithDelay");
    }

    public void OnReleaseSlotAdd()
    {
        if (totalInterNum > 0) 
        {
            isLongClick = true;
        }
        else 
        {
            isLongClick = false;
        }
        totalInterNum = 0;

        StopCoroutine("AddCountWithDelay");
    }

    /// <summary>
    /// Repeats every 0.1 s until OnReleaseSlotSub or ShowDialog stops it; the first step comes only
    /// after the first wait.
    /// </summary>
    IEnumerator SubCountWithDelay()
    {
        totalInterNum = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            OnLongClickCountSub(); 
        }
    }

    IEnumerator AddCountWithDelay()
    {
        totalInterNum = 0;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            OnLongClickCountAdd(); 
        }
    }

    public void OnClickCountAdd()
    {
        if (!isLongClick)
        {
            if (mCurrentCount < mHaveCount && mCurrentCount < 999)
            {
                mCurrentCount++;
                UpdateView();
            }
        }
        else
        {
            isLongClick = false;
        }
    }

    /// <summary>
    /// Never goes below 1 by clicking; a count of 0 can only come from typed input.
    /// </summary>
    public void OnClickCountSub()
    {
        if (!isLongClick)
        {
            if (mCurrentCount > 1)
            {
                mCurrentCount--;
                UpdateView();
            }
        }
        else
        {
            isLongClick = false;
        }
        
    }

    /// <summary>
    /// One hold step down. It moves by 1 until the hold has moved at all, then jumps by 10 on
    /// multiples of 10, and by 100 on multiples of 100 once more than 10 has moved. From 250 it
    /// runs 249 … 240, then 230 … 200, then 100, then 0, which is clamped to 1.
    /// </summary>
    public void OnLongClickCountSub()
    {
        int oldCount = mCurrentCount;

        // A typed 0 is first raised to 1 and shown, and the step then stops at the floor.
        if (mCurrentCount == 0)
        {
            mCurrentCount = 1;
            UpdateView();
        }

        if (mCurrentCount == 1)
        {
            return;
        }

        if (mCurrentCount % 100 == 0)
        {
            if (totalInterNum > 10)
            {
                mCurrentCount -= 100;
            }
            else if (totalInterNum > 0)
            {
                mCurrentCount -= 10;
            }
            else 
            {
                mCurrentCount--;
            }
        }
        else if (mCurrentCount % 10 == 0)
        {
            if (totalInterNum > 0)
            {
                mCurrentCount -= 10;
            }
            else
            {
                mCurrentCount--;
            }
        }
        else
        {
            mCurrentCount--;
        }

        if (mCurrentCount < 1)
        {
            mCurrentCount = 1;
        }

        if (oldCount != mCurrentCount)
        {
            UpdateView();
            // Only real moves add to the total, so a hold that sits at 1 never counts as a long
            // click.
            totalInterNum += (oldCount - mCurrentCount);
        }
    }

    /// <summary>
    /// Mirror of OnLongClickCountSub going up. From 1 it runs 2 … 10, then 20 … 100 with 99 moved,
    /// then 200, 300 and so on. It stops at the smaller of the owned count and 999.
    /// </summary>
    public void OnLongClickCountAdd()
    {
        int oldCount = mCurrentCount;

        if (mCurrentCount == 0)
        {
            mCurrentCount = 1;
        }

        if (mCurrentCount >= mHaveCount || mCurrentCount >= 999)
        	return;

        if (mCurrentCount % 100 == 0)
        {
            if (totalInterNum > 10)
            {
                mCurrentCount += 100;
            }
            else if (totalInterNum > 0)
            {
                mCurrentCount += 10;
            }
            else 
            {
                mCurrentCount++;
            }
        }
        else if (mCurrentCount % 10 == 0)
        {
            if (totalInterNum > 0)
            {
                mCurrentCount += 10;
            }
            else
            {
                mCurrentCount++;
            }
        }
        else 
        {
            mCurrentCount++;
        }

        // A jump of 10 or 100 can overshoot, so it lands exactly on the cap; with 250 owned, 200 +
        // 100 becomes 250.
        if (mCurrentCount > mHaveCount || mCurrentCount > 999)
        {               
            if (mHaveCount > 999)
            {
                mCurrentCount = 999;
            }
            else
            {
                mCurrentCount = mHaveCount;
            }
        }

        if (oldCount != mCurrentCount)
        {
            UpdateView();
            totalInterNum +=  (mCurrentCount - oldCount);
        }
    }

    /// <summary>
    /// 点击关闭按钮的回调
    /// </summary>
    public void OnClickClose()
    {
        // Hides the darkened background and slides this dialog out by half its width before
        // closing it. Any props or parts detail dialog still open is slid by its own half width
        // and has its buttons reset.
        mDialogManager.DarkBack.enabled = false;

        mDialogManager.ActionPositionDialogAndClose(this.gameObject, -DialogSize.x / 2);

        if (mDialogManager.DialogPartsDetail.gameObject.activeSelf)
        {
            mDialogManager.ActionPositionDialog(mDialogManager.DialogPartsDetail.gameObject, mDialogManager.DialogPartsDetail.DialogSize.x / 2);
            mDialogManager.DialogPartsDetail.ResetButton();
        }

		if (mDialogManager.DialogPropsDetail.gameObject.activeSelf) 
		{
			mDialogManager.ActionPositionDialog(mDialogManager.DialogPropsDetail.gameObject,mDialogManager.DialogPropsDetail.DialogSize.x / 2);
			mDialogManager.DialogPropsDetail.ResetButton();
		}
    }

    /// <summary>
    /// 点击确认出售按钮的回调
    /// </summary>
    public void OnClickConfirm()
    {
        // A count of 0 is reachable only by typing empty or "0", and it produces a tip instead of
        // the confirm popup.
        if(mCurrentCount <= 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700550), 2);
            return;
        }

        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700072), POPMSG_TYPE.OK_NO, string.Empty, this.POPMSG_CALLBACK_SellProp);
    }

    /// <summary>
    /// 出售道具的提示框确认回调
    /// </summary>
    public void POPMSG_CALLBACK_SellProp(bool isConfirmed)
    {
        if(isConfirmed)
        {
            //Upload To Server
            FDebug.Log(mPropsID.ToString());
            // Sells by resource ID using the count as it stands when the popup is answered.
            FBusinessMgr.Instance.SoldItem(protocol.SellOpType.SOLD_ITEM_OP_BY_RESID, mPropsID, mCurrentCount);
        }
    }

    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
        // Also stops any slide tween left on the object, so it does not resume when the dialog is
        // shown again.
        TweenPosition tween = this.gameObject.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }

    #region IEventListener Implement
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CheckListStart);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CheckListStep);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.CheckListEnd);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.CheckListStart);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.CheckListStep);
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, FEventDefine.CheckListEnd);
    }

    /// <summary>
    /// Every one of the three check-list events closes the dialog through its manager, and every
    /// key returns true.
    /// </summary>
    public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
    {
        switch (key)
        {
            case FEventDefine.CheckListStart:
            case FEventDefine.CheckListStep:
            case FEventDefine.CheckListEnd:
                mDialogManager.CloseDialog();
                break;
            default:
                break;
        }

        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    #endregion

    void OnDestroy() 
    {
        if (InputPropsSellCount)
        {
            // Clears every delegate on onChange, not only the one added in Awake.
            InputPropsSellCount.onChange.Clear();
        }
    }

    /// <summary>
    /// Strips everything but digits and then clamps the count to between 1 and the smaller of the
    /// owned count and 999. Empty or "0" is left in the box with the count at 0 so the player can
    /// keep typing; "00" parses to 0 and is raised to 1. A digit string too long for int fails
    /// TryParse and the last count is put back.
    /// </summary>
    public void OnTextInput()
    {
        if (InputPropsSellCount)
        {
            string key = InputPropsSellCount.value;
            InputPropsSellCount.value = RemoveNotNumber(key);

            int inputCount;
            if (InputPropsSellCount.value == string.Empty || InputPropsSellCount.value == "0")
            {
                // Only the total is updated here; calling UpdateView would overwrite what the
                // player is typing.
                mCurrentCount = 0;
                if (LabelAllPrice != null)
                {
                    int price = mCurrentCount * mPropsPrice;
                    LabelAllPrice.text = price.ToString();
                }
                return;
            }

            if (int.TryParse(InputPropsSellCount.value, out inputCount))
            {
                if (inputCount > mHaveCount)
                {
                    inputCount = mHaveCount;
                }

                if (inputCount > 999)
                {
                    inputCount = 999;
                }

                if (inputCount < 1)
                {
                    inputCount = 1;
                }
                
                if (mCurrentCount != inputCount)
                {
                    mCurrentCount = inputCount;
                    UpdateView();
                }

                InputPropsSellCount.value = mCurrentCount.ToString();
            }
            else 
            {
                //恢复到之前最后的值
                InputPropsSellCount.value = mCurrentCount.ToString();
                return;
            }
        }

        return;
    }

    string RemoveNotNumber(string key)
    {
       // The pattern can match empty text; replacing those matches with nothing leaves only the
       // digits, so "1a2" becomes "12".
       return System.Text.RegularExpressions.Regex.Replace(key, @"[^\d]*", string.Empty);
    }
}
