/*
 * Runs the create-role dialog, where the player enters a role name and submits it. Awake wires the
 * input and buttons, registers the panel with FFrontEndHUD and hides the panel until Show is
 * called. Show fills the name field, either from the MSDK nickname or with a generated guest name.
 * The OK button checks the name locally and then fires NETWORK_UPDATE_ROLE_NAME on the root event
 * dispatcher. The OK and Cancel buttons share the isClicked flag, which blocks repeat clicks for
 * two seconds.
 */
using System;
using UnityEngine;
using protocol;

public class FCreateRolePanel : MonoBehaviour
{
	public GameObject btnOK;
	public GameObject btnCancel;
	public GameObject btnRandom;
	public UITexture imgRole;
	public UIInput txtInput;
	
	/// <summary>
	/// Name that Show picks, either the MSDK nickname or a guest name; OnBtnRandomClick builds its
	/// random name around it.
	/// </summary>
	private string localName;

    /// <summary>
    /// Shared click lock for OK and Cancel; it is set on a click and cleared by OnClickCD two
    /// seconds later, or by Show.
    /// </summary>
    private bool isClicked;

	public UILabel notice;

	/// <summary>
	/// The 12-character limit is set before anything else reads it, because OnNameTextInput and
	/// OnBtnRandomClick both size names from txtInput.characterLimit.
	/// </summary>
	void Awake()
    {
        //explicitly turn on the character limit here
        txtInput.characterLimit = 12;
        txtInput.onChange.Add(new EventDelegate(OnNameTextInput));
		
		FFrontEndHUD fHUD = FFrontEndHUD.Instance;
        
        if (fHUD != null)
            fHUD.createRolePanel = this;

        // The panel starts hidden; Show is the only method here that makes it visible again.
        gameObject.SetActive(false);

        // If any button reference is missing, Awake returns before any click handler is attached,
        // so none of the buttons respond; the input limit and HUD registration above have already
        // been applied.
        if (!CheckComponentExit())
            return;
        
        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;
		UIEventListener.Get(btnCancel).onClick = OnBtnCancelClick;
		UIEventListener.Get(btnRandom).onClick = OnBtnRandomClick;
		UIEventListener.Get(txtInput.gameObject).onClick = OnBtnInputNameClick;
	}
	
	/// <summary>
	/// Unloads the avatar texture that Show put into imgRole and removes the panel from the HUD, so
	/// the HUD holds no reference to a destroyed panel.
	/// </summary>
	void OnDestroy()
    {
        txtInput.onChange.Clear();

        Resources.UnloadAsset(imgRole.mainTexture);
        imgRole.mainTexture = null;

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.createRolePanel = null;
        }
    }
	
	private bool CheckComponentExit()
    {
		if (btnOK == null)
        {
			FDebug.Log("btnOK is null");
			return false;
		}

		if (btnCancel == null)
        {
			FDebug.Log("btnCancel is null");
			return false;
		}
		
		if (btnRandom == null)
        {
			FDebug.Log("btnRandom is null");
			return false;
		}
		
		return true;
	}

    private void OnClickCD()
    {
        isClicked = false;
    }
	
	/// <summary>
	/// The lock and its two-second timer are set before validation, so a rejected name still blocks
	/// OK and Cancel for two seconds.
	/// </summary>
	private void OnBtnOKClick(GameObject btn)
    {
        if(isClicked)
        {
            return;
        }

        isClicked = true;

        this.Invoke("OnClickCD", 2.0f);

        if (!CheckCharValidity(txtInput.value))
        {
            return;
        }

        // With no channel list loaded, NET_TOGGLE decides the path: when it is on, the name is
        // sent anyway; when it is off, a role query is fired with no name.
        if (FChannelManager.Instance.channelList == null || FChannelManager.Instance.channelList.Count <= 0)
        {
            if (LoginControl.NET_TOGGLE)
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NETWORK_UPDATE_ROLE_NAME, txtInput.value);
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.ONLINE_QUERY_ROLE, null);
            }

            return;
        }

        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.NETWORK_UPDATE_ROLE_NAME, txtInput.value);
    }
	
	/// <summary>
	/// Returns false for null or empty input, or for the first blocked character it finds; each
	/// rejection shows its own tip for two seconds.
	/// </summary>
	private bool CheckCharValidity(string str)
    {
        if (str != null)
        {
            if (str.Length <= 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CREATE_ROLE_ERR_TIPS1), 2.0f); //不能为空;
                return false;
            }

            char[] chars = str.ToCharArray();
            if (chars != null)
            {
                for (int i = 0; i < chars.Length; ++i)
                {
                    // Spaces, line breaks and character 0x3000 all count as whitespace and get one
                    // shared tip.
                    if (chars[i] == ' ' ||
                        chars[i] == '\n' ||
                        chars[i] == '\r' ||
                        chars[i] == 0x3000)
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CREATE_ROLE_ERR_TIPS2), 2.0f);
                        return false;
                    }
                    else if(chars[i] == '[' || chars[i] == ']' || chars[i] == 254) //屏蔽掉颜色值相关的字符
                    {
                        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CREATE_ROLE_ERR_TIPS3), 2.0f); //含有非法字符
                        return false;
                    }
                }

                return true;
            }
        }

        return false;
    }
	
	private void OnBtnCancelClick(GameObject btn)
    {
        if (isClicked)
        {
            return;
        }

        isClicked = true;

        this.Invoke("OnClickCD", 2.0f);

        gameObject.SetActive(false);
    }
	
	private void OnBtnRandomClick(GameObject btn)
    {
        //在可见字符范围内选择
        char ch = (char)UnityEngine.Random.Range(0x21, 0x7E);
        // Unity's integer Random.Range excludes its upper bound, so the result is a code from 0x21
        // to 0x7D. A bracket causes exactly one redraw.
        if ((ch == '[') || (ch == ']'))
        {
            ch = (char)UnityEngine.Random.Range(0x21, 0x7E);
        }

        char ch2 = (char)UnityEngine.Random.Range(0x21, 0x7E);
        if ((ch2 == '[') || (ch2 == ']'))
        {
            ch2 = (char)UnityEngine.Random.Range(0x21, 0x7E);
        }

        // The nickname is cut to characterLimit - 2 characters, so the two random characters bring
        // the length back to the limit (10 + 2 = 12).
        txtInput.value = ch + FGlobalMiscData.GetSubString(localName, txtInput.characterLimit - 2, false) + ch2;
    }
	
	private void OnBtnInputNameClick(GameObject btn){}
	
	/// <summary>
	/// Runs on every edit: non-BMP characters are removed first, then the text is trimmed to the
	/// character limit.
	/// </summary>
	public void OnNameTextInput()
    {
        txtInput.value = FGlobalMiscData.RemoveNonBmpUnicode(txtInput.value);
		txtInput.value = FGlobalMiscData.GetSubString(txtInput.value, txtInput.characterLimit, false);
	}
	
	/// <summary>
	/// Clearing isClicked here stops a panel that is reopened during a cooldown from ignoring its
	/// first click.
	/// </summary>
	public void Show()
    {
        isClicked = false;

        gameObject.SetActive(true);
		
		if (MSDKUserMgr.Instance.userSelf != null)
        {
			//设置默认头像
            MSDKUserMgr.Instance.GetUserIcon(MSDKUserMgr.Instance.userSelf.openId, ref imgRole);
			localName = MSDKUserMgr.Instance.userSelf.nickName;
		}
		
		// Guest accounts cannot edit the name, because the input collider is off.
		// Random.Range(10000, 100000) gives a five-digit suffix such as Guest_48213, and the guest
		// also gets the default icon.
		if (FGlobalMiscData.Instance.IsGuestLogin)
        {
			txtInput.collider.enabled = false;
			notice.enabled = true;
			localName = String.Format("Guest_{0}", UnityEngine.Random.Range(10000, 100000));
			imgRole.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
		}

		txtInput.value = localName;
	}
	
	/// <summary>
	/// Destroying the GameObject runs OnDestroy, which unloads the avatar texture and clears the
	/// HUD reference.
	/// </summary>
	public void Close()
    {
		GameObject.Destroy(this.gameObject);
	}
}
