/*
 * Fills and shows an item detail popup from a ResItemInfo record; a null record leaves it
 * untouched.
 */
using UnityEngine;

public class FLevelItemInfo : MonoBehaviour
{
	public FUIItem item;

	public UILabel type;

	public UILabel price;

	public UILabel desc;

	/// <summary>
	/// Maps res.iType to a pop message id; a type at or past the end keeps the previous type text.
	/// </summary>
	private int[] typeDesc = new int[]
	{
		327,
		244,
		246,
		248,
		247,
		249,
		180,
		251,
		250
	};

	public void Show(tdrStruct.ResItemInfo res)
	{
		if (res == null)
		{
			return;
		}
		this.item.SetData(res.iItemResId, 0, 0, 0, -1);
		this.price.text = res.iPrice.ToString();
		if (res.iType < this.typeDesc.Length)
		{
			this.type.text = FTableMgr.Instance.GetPopMsgStr(this.typeDesc[res.iType]);
		}
		this.desc.text = FTableMgr.BytesToString(ref res.szDescription);
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
