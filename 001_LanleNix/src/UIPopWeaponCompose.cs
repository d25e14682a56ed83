/*
 * Popup showing one weapon's icon, coloured name and a row of quality stage icons, with either the
 * compose or the exchange marker. ShowPopWeaponUpQuality looks the weapon up by iResId and takes
 * quality from the iRevId record when there is one, otherwise from the weapon record. It picks a
 * sprite pair by stage, gives the first bailvNum icons the first sprite, then plays a sound and
 * activates itself. Init must run first for the sound to play. A click hides the popup and the
 * storage dialog's dark backdrop.
 */
using UnityEngine;

//武器品阶选中框显示
public class UIPopWeaponCompose : MonoBehaviour
{
    public UITexture txuWeaponIcon;
    public UILabel labelWeaponName;
    public UIGrid gdWeaponQuality;
    public GameObject spCompose;
    public GameObject spExchange;
    public UISprite[] qualityLvIcons;

    protected UIPlaySound soundPlayer;

    public void Init()
    {
        soundPlayer = gameObject.GetComponentInChildren<UIPlaySound>();
    }

    public void ShowPopWeaponUpQuality(int iResId, int iRevId, WeaponDecomposeType type = WeaponDecomposeType.DecomposeTypeNull)
    {
        bool isOri = false;

        // Only DecomposeTypeNull shows spCompose; any other type shows spExchange.
        if (type == WeaponDecomposeType.DecomposeTypeNull)
        {
            isOri = true;
        }

        if (spCompose)
        {
            spCompose.SetActive(isOri);
        }

        if (spExchange)
        {
            spExchange.SetActive(!isOri);
        }

        tdrStruct.ResWeaponType sleItem = FTableMgr.Instance.weaponTypeTable.FindRecord(iResId);
        if (sleItem == null)
        {
            // For an unknown weapon id the markers are already set, but the popup is not
            // activated.
            return;
        }

        string name = FTableMgr.BytesToString(ref sleItem.szWeaponName);

        if (labelWeaponName)
        {
            labelWeaponName.text = FWeaponUtil.Instance.GetWeaponQualityDesc(name, sleItem.iWeaponQuality);
        }

        if (txuWeaponIcon)
        {
            FLoadReq req = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref sleItem.stWeaponIconPath.szItemIconPath2));

            FResourceMgr.Instance.Load(req);
            // The texture changes only if the load produced an asset; otherwise it keeps its
            // previous image.
            if (req != null)
            {
                if (req.asset != null)
                {
                    txuWeaponIcon.mainTexture = req.asset as Texture;
                }
            }
        }

        //设置品阶
        int stageNum = 0;
        int bailvNum = 0;
        int colorIndex = 0;
        string strNormalIcon = string.Empty;
        string strLightIcon = string.Empty;

        tdrStruct.ResItemRevInfo rleInfo = FTableMgr.Instance.itemIDRevTable.FindRecord(iRevId);
        // The iRevId record's quality takes precedence; without it, the weapon's own quality sets
        // the stage, count and name colour.
        if (rleInfo != null)
        {
            FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(rleInfo.iQuality, out stageNum, out bailvNum);
            colorIndex = StorageModule.Instance.GetColorIndexByQuality(rleInfo.iQuality);
        }
        else
        {
            FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(sleItem.iWeaponQuality, out stageNum, out bailvNum);
            colorIndex = StorageModule.Instance.GetColorIndexByQuality(sleItem.iWeaponQuality);
        }

        labelWeaponName.color = StorageModule.Instance.GetColorVaule(colorIndex);

        // Stages 0, 1 and 2 each pick a sprite pair; any other stage leaves both names empty,
        // clearing every icon's sprite.
        if (stageNum == 0)
        {
            strNormalIcon = "T_Icon_Label_04";
            strLightIcon = "T_Icon_Label_05";
        }
        else if (stageNum == 1)
        {
            strNormalIcon = "T_Icon_Label_06";
            strLightIcon = "T_Icon_Label_07";
        }
        else if (stageNum == 2)
        {
            strNormalIcon = "T_Icon_Label_08";
            strLightIcon = "T_Icon_Label_09";
        }

        if (qualityLvIcons != null)
        {
            for (int i = 0; i < qualityLvIcons.Length; i++)
            {
                // Example: with 5 icons and bailvNum 3, icons 0 to 2 get strNormalIcon and icons 3
                // and 4 get strLightIcon.
                if (i < bailvNum)
                {
                    qualityLvIcons[i].spriteName = strNormalIcon;
                }
                else
                {
                    qualityLvIcons[i].spriteName = strLightIcon;
                }

            }


        }

        if (gdWeaponQuality)
        {
            // Repositioning after the sprite changes re-lays out the quality row.
            gdWeaponQuality.Reposition();
        }

        if (soundPlayer)
        {
            soundPlayer.Play();
        }

        gameObject.SetActive(true);
    }

    void OnClick()
    {
        // A click hides the storage dialog's dark backdrop along with this popup.
        if (FFrontEndHUD.Instance.uiStorageDialog && FFrontEndHUD.Instance.uiStorageDialog.DarkBack)
        {
            FFrontEndHUD.Instance.uiStorageDialog.DarkBack.gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }
}
