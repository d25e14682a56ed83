/*
 * Defines the channel record and its custom attributes, plus the list row that displays one
 * channel. SetChnItemData copies a record into the row's name, status sprite, and type label and
 * background. The static state-to-sprite map is shared with FChannelPanel's header. Clicking a row
 * stores its channel as the manager's selection and closes the detail panel, whose Close refreshes
 * the header.
 */
using UnityEngine;
using System;


public class cChnItem
{
    public uint ID;
    public uint zoneId;
    public string name;
    public uint state;//服务器状态，1流畅，2拥挤，3爆满，0停服
    /// <summary>
    /// Positive means the device has a role in this zone; CheckExistRole sets it to 1.
    /// </summary>
    public int roleNum;
    public int type;
    public string url;
    /// <summary>
    /// Parsed from the TCL app-attribute JSON; null when that is absent.
    /// </summary>
    public cChnCustom custom;
}

public class cChnCustom
{
    /// <summary>
    /// Compared with the login platform's enum name to filter channels.
    /// </summary>
    public string Platform;
    public bool Default;
}

public class FChnItem : MonoBehaviour
{
    public UISprite chnState;
    public UILabel chnName;
    public UILabel chnTypeUp;
    public UISprite chnTypeDown;//T_Icon_NEW_05_01新//T_Icon_NEW_03_01提示现象

    [HideInInspector]
    public cChnItem chnItem;

    public void SetChnItemData(cChnItem chnItem)
    {
        // A null record leaves the row showing its previous data.
        if(chnItem == null)
        {
            return;
        }

        this.chnItem = chnItem;
        // Trailing whitespace is trimmed from the name before display.
        chnName.text = chnItem.name.TrimEnd();
        chnState.spriteName = GetChnState(chnItem.state);
        chnTypeUp.text = GetChnTypeUp(chnItem.type);
        chnTypeDown.spriteName = GetChnTypeBack(chnItem.type);
    }

    public static string GetChnState(uint state)
    {
        switch (state)
        {
            case 0:
                return "T_PVP_yanshi_04";//gray
            case 1:
                return "T_PVP_yanshi_01";//green
            case 2:
                return "T_PVP_yanshi_02";//yellow
            case 3:
                return "T_PVP_yanshi_03";//red
            default:
                // Unknown states use the same sprite as state 1.
                return "T_PVP_yanshi_01";
        }
    }

    /// <summary>
    /// 服务器类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string GetChnTypeUp(int type)
    {
        // Only types 8 and 32 get a label; every other value, listed or not, yields an empty
        // string.
        switch (type)
        {
            case 8:
                return FTableMgr.Instance.GetPopMsgStr(780);
            case 32:
                return FTableMgr.Instance.GetPopMsgStr(602);//新//CHANNEL_INFO_NEW
            case 4096:
                return string.Empty;
            case 65536:
                return string.Empty;
            case 524288:
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    string GetChnTypeBack(int type)
    {
        switch (type)
        {
            case 8:
                return "T_Icon_NEW_03_01";//常规
            case 32:
                return "T_Icon_NEW_05_01";//新
            case 4096:
                return string.Empty;
            case 65536:
                return string.Empty;
            case 524288:
                return string.Empty;
            default:
                return string.Empty;
        }
    }


    public void ChnItemOnClick()
    {
        // The selection is written before Close, because Close reads it to update the header.
        FChannelManager.Instance.CurSelectChannelId = chnItem.ID;
        if (FFrontEndHUD.Instance.channelPanel != null && FFrontEndHUD.Instance.channelPanel.chnDetailPanel != null)
        {
            FFrontEndHUD.Instance.channelPanel.chnDetailPanel.Close();
        }
    }
}
