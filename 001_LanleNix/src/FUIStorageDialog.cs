/*
 * FUIStorageDialog.cs
 * 名字, 数量, 星级, 描述..
 */
using UnityEngine;

/// <summary>
/// Shows one item dialog in one of two layouts. Type 1 shows the parts slot and sizes the frame
/// from SectionSize[0]; type 2 shows the props slot and uses SectionSize[1]. Any other type leaves
/// both slots hidden and the frame size unchanged.
/// </summary>
public class FUIStorageDialog : MonoBehaviour 
{
	public UIWidget DialogFrame;
	public Vector2[] SectionSize;
	public FUIStoragePartsSlot PartsSlot; // 1 - 零件
	public FUIStoragePropsSlot PropsSlot; // 2 - 道具

	public void ShowDialog(int nType, int nID) 
	{
		gameObject.SetActive(true);

		PartsSlot.gameObject.SetActive(false);
		PropsSlot.gameObject.SetActive(false);

		if(nType == 1)
		{
			PartsSlot.gameObject.SetActive(true);
			PartsSlot.SetPropsInfo(nID, 1);

			DialogFrame.width = (int)SectionSize[0].x;
			DialogFrame.height = (int)SectionSize[0].y;
		}
		else if(nType == 2)
		{
			PropsSlot.gameObject.SetActive(true);
			PropsSlot.SetPropsInfo(nID, false);

			DialogFrame.width = (int)SectionSize[1].x;
			DialogFrame.height = (int)SectionSize[1].y;
		}

		DialogFrame.transform.localPosition = Vector3.zero;
	}

	public void ShowDialogSub()
	{

	}

	public void OnClickClose() 
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Hidden at start so that it appears only through ShowDialog.
	/// </summary>
	void Start () 
	{
		gameObject.SetActive(false);
	}
}
