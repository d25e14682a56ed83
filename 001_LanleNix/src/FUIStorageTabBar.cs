using UnityEngine;

/// <summary>
/// A row of NGUI toggles used as tabs by the storage screens. The toggles of one bar share a toggle
/// group, so one is on at a time; turning one on reports its index through onTabChange.
/// </summary>
public class FUIStorageTabBar : MonoBehaviour
{
    /// <summary>Toggle groups of bars outside the storage main panel (which uses 1 to 3).</summary>
    public enum ToggleGroupId
    {
        StorageSelectPanel = 10,
    }

    public delegate void TabChange(int index);

    /// <summary>The tabs in order; each carries a UIToggle and may carry a UILabel title.</summary>
    public GameObject[] ToggleTabs = new GameObject[0];

    public TabChange onTabChange;

    private bool mHooked;

    /// <summary>Puts every tab in the toggle group and starts listening to them.</summary>
    public void SetToggleGroup(int group)
    {
        for (int i = 0; i < ToggleTabs.Length; ++i)
        {
            UIToggle toggle = GetToggle(i);
            if (toggle == null)
            {
                continue;
            }
            toggle.group = group;
            if (!mHooked)
            {
                toggle.onChange.Add(new EventDelegate(OnToggleChange));
            }
        }
        mHooked = true;
    }

    /// <summary>Turns the first tab on.</summary>
    public void Reset()
    {
        ActiveToggleIndex(0);
    }

    /// <summary>Turns the tab at index on (and so the others of the group off).</summary>
    public void ActiveToggleIndex(int index)
    {
        UIToggle toggle = GetToggle(index);
        if (toggle != null)
        {
            toggle.value = true;
        }
    }

    /// <summary>Titles the tabs with the given pop messages; tabs past the list are hidden.</summary>
    public void SetToggleTitle(int[] titleIds)
    {
        for (int i = 0; i < ToggleTabs.Length; ++i)
        {
            if (ToggleTabs[i] == null)
            {
                continue;
            }
            bool shown = titleIds != null && i < titleIds.Length;
            ToggleTabs[i].SetActive(shown);
            if (!shown)
            {
                continue;
            }
            UILabel label = ToggleTabs[i].GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = FTableMgr.Instance.GetPopMsgStr(titleIds[i]);
            }
        }
    }

    /// <summary>Leaves only the tab at index clickable.</summary>
    public void DisabelAllToggleExcept(int index)
    {
        for (int i = 0; i < ToggleTabs.Length; ++i)
        {
            UIToggle toggle = GetToggle(i);
            if (toggle != null)
            {
                toggle.enabled = i == index;
            }
        }
    }

    public void EnableAllToggle()
    {
        for (int i = 0; i < ToggleTabs.Length; ++i)
        {
            UIToggle toggle = GetToggle(i);
            if (toggle != null)
            {
                toggle.enabled = true;
            }
        }
    }

    private UIToggle GetToggle(int index)
    {
        if (index < 0 || index >= ToggleTabs.Length || ToggleTabs[index] == null)
        {
            return null;
        }
        return ToggleTabs[index].GetComponent<UIToggle>();
    }

    private void OnToggleChange()
    {
        UIToggle toggle = UIToggle.current;
        if (toggle == null || !toggle.value || onTabChange == null)
        {
            return;
        }
        for (int i = 0; i < ToggleTabs.Length; ++i)
        {
            if (ToggleTabs[i] != null && ToggleTabs[i] == toggle.gameObject)
            {
                onTabChange(i);
                return;
            }
        }
    }
}
