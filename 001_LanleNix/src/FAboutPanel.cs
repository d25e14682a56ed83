/*
 * Shows the player's account name, the local and latest version strings and, when global data
 * flags a special version update, that update's description and an update button. Awake registers
 * the panel with the HUD, wires its buttons and hides it. Activating it runs OnEnable, which sets
 * the shared top-left bar's title and return action and then refreshes the labels through SetData.
 * Confirming the update dialog opens the update link. It then disables the button and sets a
 * static flag and a global clicked flag, so later SetData calls keep the button disabled and the
 * marker hidden.
 */
using UnityEngine;

/// <summary>
/// 在PC版中用来显示关于玩家的版本号等信息。
/// </summary>
public class FAboutPanel : MonoBehaviour
{
    public GameObject btnUserProto;
    public UIButton btnUpdate;
    public UILabel labUserName;
    public UILabel labCurVersion;
    public UILabel labNewVersion;

    public UILabel labNewVersionContent;
    public GameObject newVersionContentBk;
    public GameObject btnUpdatePoint;

    /// <summary>
    /// Static, so it outlives any single panel instance and keeps the update button disabled for
    /// the rest of the process once CallBack_Update has set it.
    /// </summary>
    private static bool msSuppressUpdateBtn = false;

    private void Awake()
    {
        FFrontEndHUD.Instance.aboutPanel = this;
        UIEventListener.Get(btnUserProto).onClick = OnBtnUserProtoClick;
        UIEventListener.Get(btnUpdate.gameObject).onClick = OnBtnUpdateClick;
        // The panel starts hidden; whoever shows it activates the object, which runs OnEnable and
        // fills the labels.
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.aboutPanel = null;
        }
    }

    private void OnEnable()
    {
        if (null != FFrontEndHUD.Instance.leftTopPanel)
        {


            // The shared top-left bar's return action is pointed at this panel, so its return
            // button exits the current front-end state.
            FFrontEndHUD.Instance.leftTopPanel.SetData(OnBtnReturnClick, FTableMgr.Instance.GetPopMsgStr(484), null);
        }
        SetData();
        this.gameObject.SetActive(true);
    }

    public void SetData()
    {
        // The active role is looked up only as a gate: the name shown comes from the account info,
        // and it is written only when such a role exists.
        int gID = FRoleManager.Instance.GetActiveRoleGID();
        FTempRoleData role = FRoleManager.Instance.FindSingleRoleData(gID);
        if (null != role && null != labUserName)
        {
            labUserName.text = FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName);
          
        }
        // Two layouts: with a special update both version labels get an extra build part and the
        // description and update button appear; otherwise plain versions are shown and those
        // extras are hidden.
        if (FGlobalMiscData.Instance.hasSpecialVersionUpdate) 
        { 
            if (null != labCurVersion)
            {
                labCurVersion.text = FVersionManager.Instance.LocalVersion.ToString() + "." + FVersionManager.Instance.LocalVersion.d;
            }

            if (null != labNewVersion)
            {
                // The latest version uses the special build code as its last part instead; if no
                // latest version is known the label keeps its previous text.
                if (FVersionManager.Instance.LatestVersion != null)
                    labNewVersion.text = FVersionManager.Instance.LatestVersion.ToString() + "." + FGlobalMiscData.Instance.specialVersionBuildCode;
            }

            if (null != labNewVersionContent)
            {
                labNewVersionContent.gameObject.SetActive(true);
                labNewVersionContent.text = FGlobalMiscData.Instance.specialVersionDesc;
            }

            if (null != newVersionContentBk)
            {
                newVersionContentBk.SetActive(true);
            }

            if (null != btnUpdate)
            {
                btnUpdate.gameObject.SetActive(true);
                // The button stays visible but becomes unclickable after the update has been
                // confirmed once in this process.
                btnUpdate.isEnabled = !msSuppressUpdateBtn;
            }
            if (null != btnUpdatePoint)
            {
                // The marker shows until the update link has been opened once.
                btnUpdatePoint.SetActive(!FGlobalMiscData.Instance.isSpecialVersionClicked);
            }
        }
        else
        {
            if (null != labCurVersion)
            {
                labCurVersion.text = FVersionManager.Instance.LocalVersion.ToString();
            }

            if (null != labNewVersion && FVersionManager.Instance.LatestVersion != null)
            {
                labNewVersion.text = FVersionManager.Instance.LatestVersion.ToString();
            }

            if (null != labNewVersionContent)
            {
                labNewVersionContent.gameObject.SetActive(false);
            }

            if (null != newVersionContentBk)
            {
                newVersionContentBk.SetActive(false);
            }

            if (null != btnUpdate)
            {
                // The marker is left as it was in this branch.
                btnUpdate.gameObject.SetActive(false);
            }
        }
    }

    void OnBtnReturnClick()
    {
        /// 在按钮回调中不是很安全，如果回调过程中销毁了按钮
        /// 可能引发空引用，请在所有回调的最末端进行状态切换
        FFEStateManager.Instance.ExitState();
    }

    void OnBtnUserProtoClick(GameObject btn)
    {
        Application.OpenURL(GMSDK.Instance.cdnStrings.URL_SERVICE_PROTOCAL);
    }

    void OnBtnUpdateClick(GameObject btn)
    {
        // Asks for confirmation with an OK/NO dialog; the choice arrives in CallBack_Update.
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700130), POPMSG_TYPE.OK_NO, null, CallBack_Update);
    }

    void CallBack_Update(bool confirmed)
    {
        // Declining changes nothing, so the button stays enabled and the marker stays visible.
        if (confirmed)
        {
            FFileLogger.Log("FAboudPanel.CallBack_Update ");
            Application.OpenURL(FGlobalMiscData.Instance.specialVersionUrl);
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(793), POPMSG_TYPE.OK);
            FGlobalMiscData.Instance.isSpecialVersionClicked = true;
            // The button is disabled right away, and the static flag makes later SetData calls
            // keep it disabled.
            btnUpdate.isEnabled = false;
            msSuppressUpdateBtn = true;
        }
    }
}
