/*
 * Guild creation dialog. On enable it hides the icon picker, picks a random default icon, and sets
 * review type to GUILD_TYPE_NEED_REVIEW. It also clears both inputs to grey placeholder text and
 * shows the gold and diamond prices. The left and right state buttons cycle the review type and
 * wrap at both ends. SetGuildIconIndex lets the picker's choice replace the icon. Both create
 * buttons check the name and slogan lengths, then send HandleCreateGuildReq with the current icon,
 * review type and currency.
 */
using UnityEngine;


/// <summary>
/// 创建君主页面
/// </summary>
public class FUIGuildDialogCreate : MonoBehaviour 
{
	public UIInput InputName;
	public UIInput InputSlogon;	

	public UITexture TextureIcon;
	public GameObject BtnIconLeft;
	public GameObject BtnIconRight;

	public UILabel LabelState;
	public GameObject BtnStateLeft;
	public GameObject BtnStateRight;

	public UILabel LabelGoldPrice;
	public UILabel LabelDiamonePrice;


	public FUIGuildDialogIconView DialogIconView;

	/// <summary>
	/// Default icon index; it is passed to DefaultIconPath for display and sent with the create
	/// request.
	/// </summary>
	int mIconIndex = 0;
	/// <summary>
	/// Holds a GuildReviewType value, which is also used as the index into ReviewTypeString.
	/// </summary>
	int mReviewTypeIndex = 0;

	void Awake()
	{
	}

	void OnEnable()
	{
		if (DialogIconView != null)
		{
			DialogIconView.gameObject.SetActive(false);
		}

		// Random.Range with ints excludes the upper bound, so the index lies in 0..count-1. For
		// example, a count of 8 gives 0..7; the clamp below keeps it at most count-1.
		mIconIndex = Random.Range(0, FGuildManager.Global_Default_IconCount);
		if (mIconIndex >= FGuildManager.Global_Default_IconCount - 1)
		{
			mIconIndex = FGuildManager.Global_Default_IconCount - 1;
		}
		mReviewTypeIndex = (int)GuildReviewType.GUILD_TYPE_NEED_REVIEW;

		//君主名字
		if (InputName)	
		{
			InputName.value = string.Empty;
		}
		if (InputName && InputName.label)
		{
			// The placeholder comes from the pop-message table and is drawn in grey (0.47 on every
			// channel).
			InputName.defaultText = FTableMgr.Instance.GetPopMsgStr(687);
			InputName.label.color = new Color(0.47f, 0.47f, 0.47f);
		}

		//君主口号
		if (InputSlogon)
		{
			InputSlogon.value = string.Empty;
		}
		if (InputSlogon && InputSlogon.label)
		{
			InputSlogon.defaultText = FTableMgr.Instance.GetPopMsgStr(688);
			InputSlogon.label.color = new Color(0.47f, 0.47f, 0.47f);
		}

		if (LabelGoldPrice)
		{
			LabelGoldPrice.text = FGuildManager.Global_Create_UseGolds.ToString();
		}
		if (LabelDiamonePrice)
		{
			LabelDiamonePrice.text = FGuildManager.Global_Create_UseDiamonds.ToString();
		}

		UpdateIconType();
		UpdateStateType();
		
	}


	
	public void CreateByGoldBtnClick()
	{
		// Limits are in string.Length characters: 6 for the name and 20 for the slogan. A failed
		// check shows a 2-second tip and sends nothing.
		if (InputName.value.Length > 6)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(FGuildManager.Guild_Name_Length_Out_Tips_Id),2f);
			return;
		}

		if (InputSlogon.value.Length > 20)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,FTableMgr.Instance.GetPopMsgStr(FGuildManager.Slogon_Length_Out_Tips_Id), 2f);
			return;
		}

		FGuildManager.Instance.HandleCreateGuildReq(InputName.value, InputSlogon.value, mReviewTypeIndex, mIconIndex, GuildCreateCoinType.Gold);
	}	

	public void CreateByDiamondBtnClick()
	{
		if (InputName.value.Length > 6)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FGuildManager.Guild_Name_Length_Out_Tips_Id), 2f);
			return;
		}
		
		if (InputSlogon.value.Length > 20)
		{
			FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FGuildManager.Slogon_Length_Out_Tips_Id), 2f);
			return;
		}
		FGuildManager.Instance.HandleCreateGuildReq(InputName.value, InputSlogon.value, mReviewTypeIndex, mIconIndex, GuildCreateCoinType.Diamond);
	}	

	public void CloseBtnClick()
	{
		if (DialogIconView != null)
		{
			DialogIconView.gameObject.SetActive(false);
		}
		this.gameObject.SetActive(false);
	}

	public void StateLeftBtnClick()
	{
		// Stepping down past GUILD_TYPE_NODEED wraps to GUILD_TYPE_FORBIDDEN; StateRightBtnClick
		// wraps the other way.
		mReviewTypeIndex--;
		if(mReviewTypeIndex < (int)GuildReviewType.GUILD_TYPE_NODEED)
		{
			mReviewTypeIndex = (int)GuildReviewType.GUILD_TYPE_FORBIDDEN;
		}
		UpdateStateType();
	}

	public void StateRightBtnClick()
	{
		mReviewTypeIndex++;
		if(mReviewTypeIndex > (int)GuildReviewType.GUILD_TYPE_FORBIDDEN)
		{
			mReviewTypeIndex = (int)GuildReviewType.GUILD_TYPE_NODEED;
		}
		UpdateStateType();
	}

	private void UpdateStateType()
	{
		// An out-of-range value is logged and the label is left unchanged.
		if(mReviewTypeIndex < 0 || mReviewTypeIndex > FGuildManager.ReviewTypeString.Length)
		{
			FFileLogger.LogError("[FUIGuildDialogCreate]:UpdateState mReviewTypeIndex is out of range");
			return;
		}

		if(LabelState)
		{
			LabelState.text = FTableMgr.Instance.GetPopMsgStr(FGuildManager.ReviewTypeString[mReviewTypeIndex]);
		}
	}

	/// <summary>
	/// Public entry for the chosen icon. It does no range check and redraws the texture at once.
	/// </summary>
	public void SetGuildIconIndex(int nIndex)
	{
		mIconIndex = nIndex;
		UpdateIconType();
	}

	public void OnOpenIconViewBtnClick()
	{
		if (DialogIconView)
		{
			DialogIconView.gameObject.SetActive(true);
		}
	}

	private void UpdateIconType()
	{
		if (TextureIcon)
		{
			FUICommon.SetItemIconByPath(TextureIcon, FGuildManager.Instance.DefaultIconPath(mIconIndex));
		}
	}
}
