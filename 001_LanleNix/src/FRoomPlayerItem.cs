/*
 * Fills one player row in a match room from protocol data: name, level, a computed battle power,
 * and a highlight when the row belongs to the local character.
 */
using UnityEngine;
public class FRoomPlayerItem : MonoBehaviour
{
    public UILabel txtLevel;
    public UILabel txtName;
    public UILabel txtBattlePower;
    public UISprite itemBG;
    public UISprite selectedLight;
    /// <summary>
    /// Awake replaces this default with the sprite's own alpha, which setItemInfo restores on rows
    /// that are not selected.
    /// </summary>
    float originalLightAlpha = 92f;
	// Use this for initialization
	void Awake ()
    {
        if (selectedLight != null)
            originalLightAlpha = selectedLight.alpha;
	}
	void Start ()
    {

	}
    public void setItemInfo(protocol.CSMatchPlayerData playerData)
    {
        txtName.text = FTableMgr.BytesToString(ref playerData.szPlayerName);
        txtLevel.text = "LV."+playerData.stRoleInfo.iLevel;
        FTempRoleData role = new FTempRoleData();
        role.Init(playerData.stRoleInfo);
        // Battle power is computed from an FTempRoleData built from the row's role info.
        txtBattlePower.text = FTableMgr.Instance.GetPopMsgStr(172) +": "+ role.attrCalculator.BattlePower;
        if (selectedLight != null)
        {
            if (playerData.wCharacterId == FPVPManger.Instance.CharactorId)
            {
                selectedLight.alpha = 1f;
            }
            else
            {
                selectedLight.alpha = originalLightAlpha;
            }
        }
    }

    public void ClickItem()
    {
    }
}
