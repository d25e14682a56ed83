/*
 * A two-step rename dialog for a role or a guild. Show fills in the title and the name-card item
 * name for the chosen type, clears the input and slides the panel in. Confirming the typed name
 * validates it and slides the panel out; when that tween ends, TweenPosOver swaps to the
 * confirmation view and slides it back in. Confirming again closes the panel and sends the trimmed
 * name as a role or guild rename request. The flags set before each slide decide what happens when
 * the tween finishes.
 */
using System;
using UnityEngine;

public class FUIChangeName : MonoBehaviour
{
    public enum EChangeNameType
    {
        ROLE,
        GUILD
    }
    
    public UILabel title;

    public GameObject btnClose;

    public GameObject inputNameView;
    public UILabel cardName;
    public UIInput inputName;
    public GameObject btnConfirmInput;

    public GameObject confirmNameView;
    public UILabel confirmName;
    public GameObject btnConfirmChange;
    public GameObject btnCancel;

    public TweenPosition twnPos;

    /// <summary>
    /// Set by Show and read on final confirmation to choose between the role and guild rename
    /// requests.
    /// </summary>
    private EChangeNameType type = EChangeNameType.ROLE;

    /// <summary>
    /// True while the panel slides away to close, so clicks are ignored and TweenPosOver hides the
    /// panel. AnimMove overwrites it on every call, so any slide-in clears it.
    /// </summary>
    private bool isMoveOut = false;
    /// <summary>
    /// Set once the typed name passes validation, so the end of the outgoing slide switches to the
    /// confirmation view instead of closing.
    /// </summary>
    private bool isShoConfirmView = false;

    void Awake()
    {
        // Registers the panel with the HUD, and OnDestroy clears that reference again.
        FFrontEndHUD.Instance.changeNamePanel = this;

        // Hook Events
        inputName.onChange.Add(new EventDelegate(OnNameTextInput));
        UIEventListener.Get(btnClose).onClick = OnBtnClick;
        UIEventListener.Get(btnConfirmChange).onClick = OnBtnClick;
        UIEventListener.Get(btnConfirmInput).onClick = OnBtnClick;
        UIEventListener.Get(btnCancel).onClick = OnBtnClick;

        twnPos.enabled = false;
        twnPos.eventReceiver = this.gameObject;
        // The tween calls TweenPosOver by name on this object when it finishes, which drives the
        // view switch and the hiding.
        twnPos.callWhenFinished = "TweenPosOver";
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.changeNamePanel = null;
        }
    }

    private void OnBtnClick(GameObject btn)
    {
        if (isMoveOut)
        {
            return;
        }
        if (btnClose == btn)
        {
            AnimMove(0, 800, true);
        }
        else if (btnConfirmInput == btn)
        {
            if (!CheckCharValidity(inputName.value))
            {
            	return;
			}
            // This slide-out passes no isMoveOut, so the panel stays active and TweenPosOver shows
            // the confirmation view.
            isShoConfirmView = true;
            AnimMove(0, 800);
        }
        else if (btnConfirmChange == btn)
        {
            // The name comes from the confirmation label, which TweenPosOver copied from the
            // input, and surrounding whitespace is trimmed before it is sent.
            AnimMove(0, 800, true);
            switch (type)
            { 
                case EChangeNameType.ROLE:
                    FGameRoot.Instance.loginMgr.HandleChangeRoleNameReq(confirmName.text.Trim());
                    break;
                case EChangeNameType.GUILD:
                    FGameRoot.Instance.loginMgr.HandleChangeGuildNameReq(confirmName.text.Trim());
                    break;
            }
        }
        else if (btnCancel == btn)
        {
            AnimMove(0, 800, true);
        }
    }

    public void Show(EChangeNameType type = EChangeNameType.ROLE)
    {
        this.type = type;
        switch (type)
        { 
            case EChangeNameType.ROLE:
                title.text = FTableMgr.Instance.GetPopMsgStr(700287);
                tdrStruct.ResItemInfo nameCardInfo = FTableMgr.Instance.itemDescTable.FindRecord(3182);
                if (null == nameCardInfo)
                { 
                    FDebug.LogError("Item 3182 is null");
                }
                else
                {
                    cardName.text = FTableMgr.BytesToString(ref nameCardInfo.szItemName);
                }
                inputName.characterLimit = 12;
                break;
            case EChangeNameType.GUILD:
                title.text = FTableMgr.Instance.GetPopMsgStr(700288);
                tdrStruct.ResItemInfo nameGuildCardInfo = FTableMgr.Instance.itemDescTable.FindRecord(3183);
                if (null == nameGuildCardInfo)
                {
                    FDebug.LogError("Item 3183 is null");
                }
                else
                {
                    cardName.text = FTableMgr.BytesToString(ref nameGuildCardInfo.szItemName);
                }
                inputName.characterLimit = 12;
                break;
        }
        // Clearing the input and re-showing the input view resets whatever an earlier confirm step
        // left behind.
        inputName.value = string.Empty;
        gameObject.SetActive(true);
        inputNameView.SetActive(true);
        confirmNameView.SetActive(false);

        AnimMove(800, 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void TweenPosOver()
    {
        if (isMoveOut)
        {
            Hide();
        }
        if (isShoConfirmView)
        {
            isShoConfirmView = false;
            inputNameView.SetActive(false);
            confirmNameView.SetActive(true);
            confirmName.text = inputName.value;
            AnimMove(800, 0);
        }
    }

    private void AnimMove(float fY, float tY, bool isMoveOut = false)
    {
        twnPos.from.y = fY;
        twnPos.to.y = tY;
        twnPos.ResetToBeginning();
        twnPos.enabled = true;
        this.isMoveOut = isMoveOut;
    }

    public void OnNameTextInput()
    {
        // Runs on every edit. It drops characters outside the Basic Multilingual Plane, then cuts
        // the text to characterLimit, which Show sets to 12 for both types.
        inputName.value = FGlobalMiscData.RemoveNonBmpUnicode(inputName.value);
        inputName.value = FGlobalMiscData.GetSubString(inputName.value, inputName.characterLimit);
    }

    /// <summary>
    /// Stops at the first rule broken, shows a tip and returns false. The rules are, in order: the
    /// text is empty; it contains a space, newline, carriage return or full-width space; or it
    /// contains a square bracket or the character with code 254. A null string returns false with
    /// no tip. For example, "ab c" fails at index 2 on the space.
    /// </summary>
    private bool CheckCharValidity(string str)
    {
        if (null != str)
        {
            if (str.Length <= 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(100100), 2f, 0, 0);
                return false;
            }
            char[] inChar = str.ToCharArray();
            if (null != inChar)
            {
                for (int i = 0; i < inChar.Length; i++)
                {
                    if (inChar[i] == ' ' || inChar[i] == '\n' || inChar[i] == '\r' || inChar[i] == '　')
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(100101), 2f, 0, 0);
                        return false;
                    }
                    else if (inChar[i] == '[' || inChar[i] == ']' || inChar[i] == 254)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700178), 2f, 0, 0);
                        return false;
                    }
                }
                return true;
            }
        }
        return false;
    }
}
