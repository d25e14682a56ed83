/*
 * Edits the receiving info in a form of five NGUI inputs. Show asks FUserAddressMgr for the data
 * and fills the inputs from its cache at once, and fills them again when the update event fires.
 * Events are attached only while the panel is enabled. Save checks the fields in order, stops at
 * the first failure with a tip, and sends the values through the manager; the save-success event
 * then shows a tip and hides the panel.
 */
using UnityEngine;

public class FUserAddressPanel : MonoBehaviour , IEventListener
{
    /// <summary>
    /// Limits are counted in UTF-16 chars from string.Length, not bytes. A QQ number must have 5 to
    /// 11 characters inclusive.
    /// </summary>
    private const int Max_Name_Lengh = 24;
    private const int Max_Phone_Num_Lengh = 24;
    private const int Max_QQ_Num_Lengh = 11;
    private const int Min_QQ_Num_Lengh = 5;
    private const int Max_Address_Lengh = 90;
    private const int Max_Mail_Address_Lengh = 40;
    public GameObject btnClose = null;
    public GameObject btnSave = null;
    public UIInput inputName = null;
    public UIInput inputPhoneNum = null;
    public UIInput inputQQNum = null;
    public UIInput inputAddress = null;
    public UIInput inputMailAddress = null;

    void Awake()
    {
        // btnClose and btnSave must be assigned before Awake, because they are passed straight to
        // UIEventListener.Get.
        UIEventListener.Get(btnClose).onClick = OnCloseClick;
        UIEventListener.Get(btnSave).onClick = OnSaveClick;
    }

    void OnDestroy()
    {

    }

    void Start()
    {
    }

    #region IEventListener
    /// <summary>
    /// Returns -1 for every event key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_User_Address_Update);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_User_Address_Save_Success);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_User_Address_Update);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_User_Address_Save_Success);
    }


    /// <summary>
    /// Handles only the two address events and returns false for every key, including unknown ones.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key) 
        {
        case LobbyUIEventDefs.Lobby_User_Address_Update:
            {
                UpdateUserAddressInfo();
            }
            break;
        case LobbyUIEventDefs.Lobby_User_Address_Save_Success:
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Save_Address_Success_Tips));

                Hide();
            }
            break;
        }
        return false;
    }

    /// <summary>
    /// Events fired while the panel is hidden are not received, so Show reads the cache itself
    /// instead of waiting for an event.
    /// </summary>
    void OnEnable()
    {
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }
    #endregion

    /// <summary>
    /// Requires FUserAddressMgr.Instance to be set. The request is skipped when data is already
    /// cached, so the inputs are filled from the cache right away, and any later reply refreshes
    /// them through the update event.
    /// </summary>
    public void Show()
    {
        FUserAddressMgr.Instance.HandleGetUserAddressInfoReq();

        UpdateUserAddressInfo();

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Overwrites anything typed into the inputs with the cached values.
    /// </summary>
    void UpdateUserAddressInfo()
    {
        inputName.value = FUserAddressMgr.Instance.userName;
        inputPhoneNum.value = FUserAddressMgr.Instance.phoneNum;
        inputQQNum.value = FUserAddressMgr.Instance.qqNum;
        inputAddress.value = FUserAddressMgr.Instance.address;
        inputMailAddress.value = FUserAddressMgr.Instance.mailAddress;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnCloseClick(GameObject go)
    {
        Hide();
    }

    public void OnSaveClick(GameObject go)
    {
        // Nothing is sent when a check fails, and the panel stays open until the save-success
        // event arrives.
        if (IsInputOK())
        {
            FUserAddressMgr.Instance.HandleSaveUserAddressInfoReq(inputName.value, inputPhoneNum.value, inputQQNum.value, inputAddress.value, inputMailAddress.value);
        }
    }

    /// <summary>
    /// Checks name, phone, QQ number, address and mail in that order, showing one tip for the first
    /// failing field only.
    /// </summary>
    bool IsInputOK()
    {
        string nameValue = inputName.value;
        if (nameValue.Length == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_Name));

            return false;
        }
        else
        {
            if (nameValue.Length > Max_Name_Lengh)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Input_Name_Is_Too_Long));

                return false;
            }
        }

        string phoneNumValue = inputPhoneNum.value;
        if (phoneNumValue.Length == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Inpue_Phone_Num));

            return false;
        }
        else
        {
            if (phoneNumValue.Length > Max_Phone_Num_Lengh)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Input_Phone_Num_Is_Too_Long));

                return false;
            }

            // Only digits, '-' and '+' are allowed, in any position, so "+12-345" passes while
            // "123 456" fails on the space.
            for (int i = 0; i < phoneNumValue.Length; i++)
            {
                if (phoneNumValue[i] >= '0' && phoneNumValue[i] <= '9')
                {
                    continue;
                }
                else
                {
                    if (phoneNumValue[i] != '-' && phoneNumValue[i] != '+')
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Phone_Num_Is_Invaild));
                        return false;
                    }
                }
            }
        }

        string qqNumValue = inputQQNum.value;
        // The QQ number is required, because an empty value fails the minimum length and shows the
        // same tip as a wrong value.
        if (qqNumValue.Length < Min_QQ_Num_Lengh ||
           qqNumValue.Length > Max_QQ_Num_Lengh)
        {

            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_Right_QQ_Num));

            return false;
        }
        else
        {
            // Only ASCII digits pass, so "12345" is accepted and "1234a" is rejected.
            for (int i = 0; i < qqNumValue.Length; i++)
            {
                if (qqNumValue[i] >= '0' && qqNumValue[i] <= '9')
                {
                    continue;
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_Right_QQ_Num));

                    return false;
                }
            }
        }

        string detailAddress = inputAddress.value;
        if (detailAddress.Length == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Input_Address));

            return false;
        }
        else
        {
            if (detailAddress.Length > Max_Address_Lengh)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Input_Address_Is_Too_Long));

                return false;
            }
        }

        string mailAddressValue = inputMailAddress.value;
        if (mailAddressValue.Length == 0)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Inpue_Mail_Address));

            return false;
        }
        else
        {
            if (mailAddressValue.Length > Max_Mail_Address_Lengh)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Input_Mail_Address_Is_Too_Long));
                
                return false;
            }

            // Counts each '@' after the first position, and any char outside 1..127 rejects the
            // address. So "a@b" passes, while "@ab" fails because its only '@' sits at index 0 and
            // is not counted.
            int atNumCount = 0;
            for (int i = 0; i < mailAddressValue.Length; i++)
            {
                if (mailAddressValue[i] > 0 && mailAddressValue[i] < 128)
                {
                    if (i > 0 && mailAddressValue[i] == '@')
                    {
                        atNumCount++;
                    }
                }
                else
                {
                    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Inpue_Right_Mail_Address));

                    return false;
                }
            }

            if (atNumCount == 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.Please_Inpue_Right_Mail_Address));

                return false;
            }
        }

        // Reached only when all five fields have passed.
        return true;
    }
}
