/*
 * Requests strengthening of one attribute of the shown character on click, after checking the gold
 * cost for PropertyType.
 */
using UnityEngine;
using protocol;

/// <summary>
/// 创建 20 9  2014
/// 武器进阶精炼面板 背包面板二级页面功能是一样的 的进度条小快
/// </summary>
public class FUIActorPropertyUpNode : MonoBehaviour {

    public UILabel LevelLabel;
    public UILabel MoneyLabel;
    public UILabel ContentLabel;
    /// <summary>
    /// 属性类型
    /// </summary>
    public int PropertyType;
	// Use this for initialization
	void Start () {
	
	}
	
	

    public void OnClickRefine()
    {
        if (!FGlobalPlayerData.Instance.CheckIsGoldEnough(FUIActorUtil.Instance.GetUpPropertyMoney(PropertyType)))
        {
            return;
        }

        // The main role goes through FRoleManager and a lansquenet through FLansquenetManager. In
        // both cases PropertyType is cast to RoleAttrType, so it must hold one of that enum's
        // values.
        if (StorageModule.Instance.IsMainRole(FUIActorUtil.Instance.NowShowGid))
        {
            FRoleManager.Instance.ReqStrengthRole(FUIActorUtil.Instance.NowShowGid, (RoleAttrType)PropertyType);
        }
        else
        {
            FLansquenetManager.Instance.ReqStrengthLansquenet(FUIActorUtil.Instance.NowShowGid, (RoleAttrType)PropertyType);
        }
    }
}
