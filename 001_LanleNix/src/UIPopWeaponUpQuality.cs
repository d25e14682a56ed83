/*
 * Shows the result of a weapon quality upgrade. It fills a bracketed, quality-coloured name, the
 * weapon icon, a tip formatted from message 614 with the quality level, and five quality flag
 * slots, then plays a sound and activates the popup. Awake registers it on the HUD, caches the
 * child sound player and hides it. OnDestroy unloads the icon texture and clears the HUD
 * reference. Closing fires a tutorial event before hiding.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class UIPopWeaponUpQuality : MonoBehaviour
{
    public UITexture txuWeaponIcon;
    public UILabel labelWeaponName;
    public UILabel labelTip;

    public UIButton btnGo;

    private FFrontEndHUD mHud;

    public UISprite[] listQuality;

    protected UIPlaySound soundPlayer;

    void Awake()
    {
        mHud = FFrontEndHUD.Instance;
        if (mHud)
            mHud.weaponUIPopUpQuality = this;

        // The first UIPlaySound found under this object is cached and played on each successful
        // show.
        soundPlayer = gameObject.GetComponentInChildren<UIPlaySound>();

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (txuWeaponIcon)
        {
            // Unloads whatever texture the icon last held, when the popup is destroyed.
            Resources.UnloadAsset(txuWeaponIcon.mainTexture);
        }


        if (FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.weaponUIPopUpQuality = null;
    }

    void Start()
    {
    }

    public void ShowPopWeaponUpQuality(WeaponDetail_TssSdt detail)
    {
        // Ignored while already visible, and also when FWeaponUtil has no consume info or the
        // weapon has no table record.
        if (gameObject.activeSelf)
            return;

        if (detail == null)
            return;

        UpgradeConsumeInfo cosumeInfo = FWeaponUtil.Instance.GetConsumeListInfo();

        if (cosumeInfo == null)
            return;

    	ResWeaponType resWeapon = FTableMgr.Instance.weaponTypeTable.FindRecord(detail.iResId);
    	if (resWeapon == null)
        	return;

        string weaponName = string.Empty;
		ResWeaponAvatarInfo resAvatarInfo = FTableMgr.Instance.weaponAvatarCfg.FindRecord(detail.iSkinAvatarId);
		// A skin avatar record, when present, replaces the base weapon name. For example, the name
		// label shows "[<quality desc>]".
		if (resAvatarInfo!= null)
		{
        	weaponName = FTableMgr.BytesToString(ref resAvatarInfo.szAvatarName);
		}
		else
		{
			weaponName = FTableMgr.BytesToString(ref resWeapon.szWeaponName);
		}

        if (labelWeaponName)
        {
            labelWeaponName.text = "[" + FWeaponUtil.Instance.GetWeaponQualityDesc(weaponName, detail.bQuality) + "]";
            int qualityParent = FWeaponUtil.Instance.GetGetWeaponQualityParent(detail.bQuality);
            labelWeaponName.color = StorageModule.Instance.GetColorVaule(qualityParent);
        }

        if (txuWeaponIcon)
        {
            FLoadReq fileReq = FResourceMgr.CreateLoadReq(FWeaponUtil.Instance.GetWeapon2DIconPath2(detail.iResId, detail.iSkinAvatarId), ELoadResType.Default, null, null);
            FResourceMgr.Instance.Load(fileReq, false);
            if (fileReq != null && fileReq.asset != null)
            {
                txuWeaponIcon.mainTexture = (fileReq.asset as Texture);
            }
        }

        if (labelTip)
        {
            int iQualityLevel = 0;
            // The tip is cleared when the quality level cannot be resolved, so text from an
            // earlier weapon does not stay on screen.
            if (FWeaponUtil.Instance.GetWeaponQualityLevel(detail.bQuality, out iQualityLevel))
            {
                labelTip.text = string.Format(FTableMgr.Instance.GetPopMsgStr(614), iQualityLevel.ToString());
            }
			else
			{
				labelTip.text = string.Empty;
			}
        }

        int iLevel = 0;
        int iFlag = 0;
        string spriteNameFlag = string.Empty;
        string spriteNameFlag2 = string.Empty;

        int iLevelLimit = 0;
        int iFlagLimit = 0;
        int iMaxFlagCount = 0;

        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(detail.bQuality, out iLevel, out iFlag);
        FWeaponUtil.Instance.GetWeaponQualtiyFlagInfo(detail.bQualityLimit, out iLevelLimit, out iFlagLimit);


        if (iLevel == 0)
        {
            spriteNameFlag = "T_Icon_Label_04";
            spriteNameFlag2 = "T_Icon_Label_05";
        }
        else if (iLevel == 1)
        {
            spriteNameFlag = "T_Icon_Label_06";
            spriteNameFlag2 = "T_Icon_Label_07";
        }

        // Same flag rules as the decompose popup. For example, iFlag 1 with a matching level and
        // iFlagLimit 3 gives one filled slot, two empty slots and two hidden slots.
        if (iLevel != iLevelLimit)
        {
            iMaxFlagCount = 5;
        }
        else
        {
            iMaxFlagCount = iFlagLimit;
        }


        UISprite curFlag = null;
        for (int i = 0; i < 5; ++i)
        {
            if (i >= listQuality.Length)
                break;

            curFlag = listQuality[i];
            if (curFlag == null)
                continue;

            if (i < iFlag)
            {
                curFlag.spriteName = spriteNameFlag;
                curFlag.gameObject.SetActive(true);
            }
            else if (i < iMaxFlagCount)
            {
                curFlag.spriteName = spriteNameFlag2;
                curFlag.gameObject.SetActive(true);
            }
            else
            {
                curFlag.gameObject.SetActive(false);
            }
        }

        // The sound plays before activation, and only on a show that passed every check.
        if (soundPlayer)
        {
            soundPlayer.Play();
        }

        gameObject.SetActive(true);
    }

    public void HidePopWeaponUpQuality()
    {
        gameObject.SetActive(false);
    }

    protected void OnBtnClostClicked()
    {
        // The tutorial close event is sent synchronously, then the popup is hidden without any
        // state change.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_WEAPONUPGRADE_OPERATING, FTutorialWeaponUpgrade.WeaponOp.TWOP_Click_CloseUpQuality, null);
        HidePopWeaponUpQuality();
    }

}
