/*
 * Fills one tip row in one of two modes: an expired armor piece (name colored by item level,
 * description, reason message 754 and small icon) or an empty slot (reason message 753, plus a
 * part sprite and part name for head or chest). Each mode turns on only the child widgets it uses.
 */
using UnityEngine;
using tdrStruct;

public class FArmorTipsItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel DescriptionLabel;
    public UILabel ReasonLabel;
    public UILabel PartLabel;
    public UITexture IconTexture;
    public UISprite PartSprite;

    public void ShowExpired(ArmorInfo armorInfo)
    {
        NameLabel.gameObject.SetActive(true);
        NameLabel.text = armorInfo.ExInfo.Name;
        NameLabel.color = ArmorUIHelper.GetColorByLevel(armorInfo.ExInfo.ItemLevel);
        DescriptionLabel.gameObject.SetActive(true);
        DescriptionLabel.text = armorInfo.ExInfo.Description;
        ReasonLabel.gameObject.SetActive(true);
        ReasonLabel.text = FTableMgr.Instance.GetPopMsgStr(754);
        // PartSprite is not touched in this mode, so it keeps whatever visibility a previous
        // ShowNotEquip left.
        PartLabel.gameObject.SetActive(false);
        IconTexture.gameObject.SetActive(true);
        ArmorUIHelper.LoadTexture(IconTexture, armorInfo.ExInfo.SmallIconPath);
    }

    public void ShowNotEquip(ARMOR_SYSTEM_TYPE notEquipType)
    {
        NameLabel.gameObject.SetActive(false);
        DescriptionLabel.gameObject.SetActive(false);
        ReasonLabel.gameObject.SetActive(true);
        ReasonLabel.text = FTableMgr.Instance.GetPopMsgStr(753);
        PartLabel.gameObject.SetActive(true);
        IconTexture.gameObject.SetActive(false);
        PartSprite.gameObject.SetActive(true);
        // A slot type other than head or cloth leaves the sprite name and part text from the
        // previous content.
        switch (notEquipType)
        {
            case ARMOR_SYSTEM_TYPE.ASTYPE_HEAD:
                PartSprite.spriteName = "T_icon_zhanjia_22";
                PartLabel.text = FTableMgr.Instance.GetPopMsgStr(748);
                break;
            case ARMOR_SYSTEM_TYPE.ASTYPE_CLOTH:
                PartSprite.spriteName = "T_icon_zhanjia_21";
                PartLabel.text = FTableMgr.Instance.GetPopMsgStr(749);
                break;
        }
    }
}
