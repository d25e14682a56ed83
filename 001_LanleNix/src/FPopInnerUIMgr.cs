/*
 * Keeps a queue of FPopUIBase pop-ups for the in-game state and shows them one at a time. PushUI
 * inserts by type order and calls HandleNextUI. HandleNextUI shows the queue head only when the
 * manager is enabled, gameState is GameInner and nothing is showing. Update retires the current UI
 * with Hide then OnDestroy and moves on to the next one. ClearAll and ClearType empty the queue
 * without showing anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPopInnerUIMgr
{
	/// <summary>
	/// UI on screen now; while it is non-null, HandleNextUI leaves the queue untouched.
	/// </summary>
	FPopUIBase curShowUI = null;
	List<FPopUIBase> listUI = new List<FPopUIBase>();
	private bool isEnabled = true;

    public void InstanceInit()
    {
        listUI.Clear();
        curShowUI = null;
    }

	/// <summary>
	/// 启用.
	/// </summary>
	public void Enable()
	{
		isEnabled = true;
	}
	
	/// <summary>
	/// 禁用.
	/// </summary>
	public void Disable()
	{
		isEnabled = false;
	}

	/// <summary>
	/// 清空所有UI.
	/// </summary>
	public void ClearAll()
	{
		if (FGlobalMiscData.Instance.gameState == JalvoLiaState.GameInner)
		{
			if (curShowUI != null)
				curShowUI.Hide();
		}

		if (curShowUI != null)
		{
			curShowUI.OnDestroy();
			curShowUI = null;
		}

		for(int i = 0;i < listUI.Count;i++)
		{
			listUI[i].OnDestroy();
		}
		listUI.Clear();
	}

    public void ClearType(EPopUIType type)
    {
        // counter is the read position: after RemoveAt the next entry slides into it, so it only
        // advances past kept entries. Types [A, B, A] with A cleared: remove at 0 gives [B, A],
        // skip B so counter is 1, remove at 1 gives [B].
        int count = listUI.Count;
        int counter = 0;
        for (int i = 0; i < count; i++)
        {
            if (listUI[counter].type == type)
            {
                listUI.RemoveAt(counter);
            }
            else
                counter++;
        }
    }
	
	/// <summary>
	/// Manager Update.
	/// </summary>
	public void Update()
	{
		if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
			return;
		
		if (curShowUI != null)
		{
			curShowUI.Hide();
			curShowUI.OnDestroy();
		}

		curShowUI = null;
		
		// do nothing untile sure the UI can be show
		HandleNextUI();
	}

	/// <summary>
	/// 添加一个UI到UI栈
	/// </summary>
	/// <param name="ui">Ui.</param> 
	public void PushUI(FPopUIBase ui)
	{
		if (ui == null || ui.type == EPopUIType.None)
			return;

        // counter stops before the first entry with a greater type, so the list stays in ascending
        // type order with equal types in arrival order, and HandleNextUI takes index 0. Underlying
        // values 1 and 3 plus a new 2 give counter 1 and order 1, 2, 3.
        int counter = 0;
		for (int i = 0; i < listUI.Count; i++)
		{
			// the biger expresses the more priority
			if (ui.type < listUI[i].type)
				break;
            counter++;
		}

        if(counter <= listUI.Count)
        {
            listUI.Insert(counter, ui);
        }

		HandleNextUI();
	}
	
	/// <summary>
	/// Handles the next UI.
	/// </summary>
	private void HandleNextUI()
	{
		if(!isEnabled)
			return;

		if (FGlobalMiscData.Instance.gameState != JalvoLiaState.GameInner)
			return;

		if (curShowUI == null && listUI.Count > 0)
		{
			// 这种方式是为了防止因界面加载失败导致的无限循环
			for (int i = listUI.Count, j = 0;j < i;j ++)
			{
				curShowUI = listUI[0];
				listUI.RemoveAt(0);
				if(!curShowUI.Show())
				{
					curShowUI.Hide();
					curShowUI.OnDestroy();
					curShowUI = null;
				}
				else
					break;
			}
		}
	}
}
