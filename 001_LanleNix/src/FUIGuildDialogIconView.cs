/*
 * Icon picker. Each enable binds the scroll view to Global_Default_IconCount rows, and each row's
 * icon item gets its row index as the icon id.
 */
using UnityEngine;
/// <summary>
/// 公会君主icon选择
/// </summary>
public class FUIGuildDialogIconView : MonoBehaviour 
{
	public FScrollView ListScrollView;

	void OnEnable()
	{
		ListScrollView.BindDataSource(FGuildManager.Global_Default_IconCount,UpdateListItemByIndex);
	}

	/// <summary>
	/// 更新列表
	/// </summary>
	private void UpdateListItemByIndex(Transform tran, int index)
	{
		FUIGuildDialogIconItem item = tran.GetComponent<FUIGuildDialogIconItem>();
		if (item != null)
		{
			item.SetData(index);
		}
	}


	public void OnCloseBtnClick()
	{
		this.gameObject.SetActive(false);
	}

}
