/*
 * Front-end counterpart of the in-game pop-up queue, with the same type ordering and the same
 * Update and HandleNextUI flow. It is active only when gameState is FrontEnd and
 * FFrontEndHUD.Instance exists. PopExist shows a given UI at once, preferring a queued equal one.
 * CheckIsExist reports whether an equal UI is showing or queued, but only while repeats are
 * disabled. HandleNextUI also fires FAPP_EVENT_POPUI_SHOW_END whenever it finds the queue empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPopUIMgr
{
	FPopUIBase curShowUI = null;
	List<FPopUIBase> listUI = new List<FPopUIBase>();
	private bool isEnabled = true;
	/// <summary>
	/// Starts true, so CheckIsExist returns false until DisableReapting is called.
	/// </summary>
	private bool isEnableReapting = true;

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
	/// 启用UI重复压入功能.
	/// </summary>
	public void EnableReapting()
	{
		isEnableReapting = true;
	}

	/// <summary>
	/// 禁用UI重复压入功能.
	/// </summary>
	public void DisableReapting()
	{
		isEnableReapting = false;
	}

	/// <summary>
	/// 清空所有UI.
	/// </summary>
	public void ClearAll()
	{
		if (FFrontEndHUD.Instance != null &&
			FGlobalMiscData.Instance.gameState == JalvoLiaState.FrontEnd)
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
	
	/// <summary>
	/// Manager Update.
	/// </summary>
	public void Update()
	{
		if (FFrontEndHUD.Instance == null ||
			FGlobalMiscData.Instance.gameState != JalvoLiaState.FrontEnd)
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

        int counter = 0;
		for (int i = 0; i < listUI.Count; i++)
		{
			// the biger expresses the more priority
			if (ui.type < listUI[i].type)
            {
				break;
            }
            counter++;
		}

        if(counter <= listUI.Count)
        {
            listUI.Insert(counter, ui);
        }

		HandleNextUI();
	}
	
	/// <summary>
	/// Pops up a existed UI.
	/// </summary>
	/// <param name="ui">Ui.</param>
	public void PopExist(FPopUIBase ui)
	{
        if (ui == null || ui.type == EPopUIType.None)
        {
            return;
        }

		if(FGlobalMiscData.Instance.gameState != JalvoLiaState.FrontEnd)
			return;

		for(int i = 0;i < listUI.Count;i++)
		{
			if(listUI[i].EqualUI(ui))
			{
				// isEnabled is not consulted here. A match found by EqualUI is taken out of the
				// queue so it is not shown a second time later.
				curShowUI = listUI[i];
				listUI.RemoveAt(i);
				curShowUI.Show();
				return;
			}
		}

		curShowUI = ui;
		curShowUI.Show();
	}
	
	/// <summary>
	/// 检查UI是否正在显示或者栈内.
	/// </summary>
	/// <returns>true UI正在显示或者在UI栈内.</returns>
	/// <returns>false UI不在栈内且UI重复压入功能启用.</returns>
	/// <param name="ui">待检查的UI.</param>
	public bool CheckIsExist(FPopUIBase ui)
	{
		// 允许重复压入时不存在
		if(isEnableReapting)
			return false;

		// Matching relies on EqualUI. The base version returns false, so only UIs whose class
		// overrides it can ever be found.
		if(curShowUI != null && curShowUI.EqualUI(ui))
		{
			return true;
		}
		else
		{
			for(int i = 0;i < listUI.Count;i++)
			{
				if(listUI[i].EqualUI(ui))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Handles the next UI.
	/// </summary>
	private void HandleNextUI()
	{
		if(!isEnabled)
			return;

		if (FFrontEndHUD.Instance == null ||
			FGlobalMiscData.Instance.gameState != JalvoLiaState.FrontEnd)
			return;
		// Fires whenever the queue is empty at this point, even while a UI is still on screen, and
		// again on each later call.
		if(listUI.Count<=0)
			FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.FAPP_EVENT_POPUI_SHOW_END, null);
		if (curShowUI == null && listUI.Count > 0)
		{
			// 这种方式是为了防止因界面加载失败导致的无限循环
			for (int i = listUI.Count, j = 0;j < i;j ++)
			{
				// A UI whose Show fails is dropped and the next is tried, for at most the starting
				// count.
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
