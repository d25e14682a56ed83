/*
 * Fills a friend-mate info card for one of two kinds. Type 1 reads the active role from the role
 * manager; type 2 reads the first entry of the active lansquenet list. For each kind, name, level,
 * experience bar and the first property label are written only when the matching widget is
 * assigned, and other type values change nothing. FUIFriendmateInfoProperty is a serializable
 * holder for one property label whose text joins a type caption and a value, each in its own
 * color.
 */
using System;
using UnityEngine;

[Serializable]
public class FUIFriendmateInfoProperty
{
    public string PropertyType;
    public string TypeColor;
    public string PropertyValue;
    public string ValueColor;

    public UILabel LabelProperty;
    /// <summary>
    /// Stores the value and redraws the label as [TypeColor]PropertyType[-][ValueColor]value[-];
    /// the value is kept even when no label is assigned.
    /// </summary>
    public void SetPropertyValue(string value)
    {
        PropertyValue = value;
        if (LabelProperty)
        {
            LabelProperty.text = string.Format("[" + TypeColor + "]" + PropertyType + "[-]" + "[" + ValueColor + "]" + PropertyValue + "[-]");
        }
    }
}

public class FUIFriendmateInfo : MonoBehaviour
{
    public UISprite SpriteIcon;
    // 名字
    public UILabel LabelName;
    public string NameLabelColor;
    // 等级
    public UILabel LabelLevel;
    public string LevelLabelColor;
    // 经验条
    public UIProgressBar ProgressLevel;

    // 属性信息
    public FUIFriendmateInfoProperty[] LabelProperty;

    void Start()
    {
        
    }

    public void SetFriendmateInfo(int Type, int GID, int ResID)
    {
        if (Type == 1)
        {
            int currRoleGID = FRoleManager.Instance.GetActiveRoleGID();
            FTempRoleData roleData = FRoleManager.Instance.FindSingleRoleData(currRoleGID);
            if (roleData != null)
            {
                if (LabelName)
                {
                    LabelName.text = string.Format("[" + NameLabelColor + "]" + roleData.roleName + "[-]");
                }
                
                if (LabelLevel)
                {
                    LabelLevel.text = string.Format("[" + LevelLabelColor + "]" + "LV." + roleData.level.ToString() + "[-]");
                }

                if (ProgressLevel)
                {
                    // The bar value is experience divided by 20 as a float, e.g. curExp 5 gives
                    // 0.25.
                    ProgressLevel.value = roleData.curExp / 20f;
                }

                // Only the first property entry is written; an empty array skips it.
                if (LabelProperty.Length > 0)
                {
                    LabelProperty[0].SetPropertyValue("12000");
                }
            }
        }
        else if (Type == 2)
        {
            System.Collections.Generic.List<int> lanList = FLansquenetManager.Instance.GetActiveLansList();
            // An empty active list leaves the card unchanged.
            if (lanList.Count > 0)
            {
                FTempLansquenetData lanData = FLansquenetManager.Instance.FindLansquenetData(lanList[0]);
                if (lanData != null)
                {
                    if (LabelName)
                    {
                        // Unlike type 1, the name comes from pop message 466 rather than from the
                        // data record.
                        LabelName.text = "[" + NameLabelColor + "]" + FTableMgr.Instance.GetPopMsgStr(466) + "[-]";
                    }
                    
                    if (LabelLevel)
                    {
                        LabelLevel.text = string.Format("[" + LevelLabelColor + "]" + "LV." + lanData.level.ToString() + "[-]");
                    }
                    
                    if (ProgressLevel)
                    {
                        // Same division by 20 as type 1; the cast forces float division, so 5
                        // still gives 0.25 rather than 0.
                        ProgressLevel.value = (float)lanData.curExp / 20;
                    }

                    if (LabelProperty.Length > 0)
                    {
                        LabelProperty[0].SetPropertyValue("12000");
                    }
                }
            }
        }
    }
}
