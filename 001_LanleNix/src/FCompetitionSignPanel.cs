/*
 * Runs the competition sign-up panel. It shows the local player's name, icon and level, and checks
 * the phone number and code before passing them to FCompetitionMgr. Awake wires the three buttons.
 * Show fills the fields and then activates the object, and Hide deactivates it, which triggers
 * OnDisable. The validation helpers show a tip and return an empty string on bad input, and
 * callers stop when they get empty.
 */
using UnityEngine;

public class FCompetitionSignPanel : MonoBehaviour
{
    public UILabel roleName;
    public UITexture roleIcon;
    public UILabel level;

    public UIInput inputPhoneNum;
    public UIInput inputCode;

    public GameObject btnClose;
    public GameObject btnGetCode;
    public GameObject btnSign;

    void Awake()
    {
        // Runs once. btnClose, btnGetCode and btnSign must be assigned before Awake.
        UIEventListener.Get(btnClose).onClick = OnCloseClick;
        UIEventListener.Get(btnGetCode).onClick = OnGetCodeClick;
        UIEventListener.Get(btnSign).onClick = OnSignClick;
    }

	void OnDestroy () {
	}
	
	void Start () {
	
	}

    void OnEnable()
    {

    }
	
    void OnDisable() 
    {
        // Every Hide, or any other deactivation, asks FGameRoot to unload unused assets.
        FGameRoot.UnloadUnusedAssets();
	}
	
    public void Show()
    {
        if (null != this.roleName && null != FGlobalPlayerData.Instance.AccountInfo)
        {
            string name = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
            this.roleName.text = name;
        }

        if (null != this.roleIcon)
        {
            MSDKUserMgr.Instance.GetSelfIcon(ref this.roleIcon);
        }

        // The level comes from the active role. If that role has no data, "LV.0" is shown.
        int roleId = FRoleManager.Instance.GetActiveRoleGID();
        FTempRoleData data = FRoleManager.Instance.FindSingleRoleData(roleId);
        if (null != this.level)
        {
            if (null != data)
            {
                this.level.text = "LV." + data.level;
            }
            else
            {
                this.level.text = "LV." + 0;
            }
        }

        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnSignClick(GameObject go)
    {
        string phoneNum = this.GetPhoneNum();
        // An empty result means validation failed and a tip has already been shown.
        if (phoneNum.Equals(string.Empty))
        {
            return;
        }

        string verificationCode = this.GetCode();
        if (verificationCode.Equals(string.Empty))
        {
            return;
        }

        // Reached only when both the trimmed phone number and the code are non-empty.
        FCompetitionMgr.Instance.HandleApplyCompetitionReq(phoneNum, verificationCode);
    }

    /// <summary>
    /// Only validates the phone number here, showing the same tips as sign-up when input is bad.
    /// </summary>
    public void OnGetCodeClick(GameObject go)
    {
        string phoneNum = this.GetPhoneNum();
        if (phoneNum.Equals(string.Empty))
        {
            return;
        }
    }

    public void OnCloseClick(GameObject go)
    {
        this.Hide();
    }

    string GetPhoneNum()
    {
        // The empty check runs on the raw value. Whitespace-only input passes it but trims to
        // length 0, then fails the length check below.
        if (this.inputPhoneNum.value.Equals(string.Empty))
        {
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Please_Input_PhoneNum_Tips_Id), 2);
            return string.Empty;
        }

        string phoneNum = this.inputPhoneNum.value;
        phoneNum = phoneNum.Trim();

        // Only the length is checked after trimming: exactly 11 characters. " 12345678901 "
        // passes, and a 10-character input fails.
        if (phoneNum.Length != 11)
        {
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FCompetitionMgr.Please_Input_Right_PhoneNum_Tips_Id), 2);
            return string.Empty;
        }

        return phoneNum;
    }

    string GetCode()
    {
        // The code is not trimmed, and any non-empty value is accepted.
        if (this.inputCode.value.Equals(string.Empty))
        {
            FPopMsgMgr.Instance.Show( POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700274), 2);
            return string.Empty;
        }

        return this.inputCode.value;
    }
}
