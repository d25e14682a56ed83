/*
 * Shows the level-failure screen and sends the player out of the level, to an upgrade screen, the
 * mode screen or a retry. Show fills the level title, switches the images and texts between
 * vehicle and non-vehicle levels, and shows the failure reason. It also counts consecutive
 * failures per difficulty and, from two failures on, replaces the upgrade buttons with a level
 * tip. Update shows the return and retry buttons after a delay and runs a click debounce.
 * OnBtnClick stores the button and disables all colliders, and after the delay Update calls
 * OnDelayBtnClick, which exits the game with the matching exit type.
 */
using UnityEngine;

public class FFightFail : MonoBehaviour
{
    #region Components

    /// <summary>
    /// 武器升级按钮
    /// </summary>
    [Tooltip("武器升级按钮")]
    public GameObject btnGun;

    /// <summary>
    /// 角色升级按钮
    /// </summary>
    [Tooltip("角色升级按钮")]
    public GameObject btnSoldier;

    /// <summary>
    /// 返回主页按钮
    /// </summary>
    [Tooltip("返回主页按钮")]
    public GameObject btnReturnMain;

    /// <summary>
    /// 重玩关卡按钮
    /// </summary>
    [Tooltip("重玩关卡按钮")]
    public GameObject btnRetry;

    /// <summary>
    /// 佣兵图
    /// </summary>
    [Tooltip("佣兵图")]
    public GameObject imgSolider;

    /// <summary>
    /// 载具图
    /// </summary>
    [Tooltip("载具图")]
    public GameObject imgCarrier;

    /// <summary>
    /// 枪图
    /// </summary>
    [Tooltip("枪图")]
    public GameObject imgGun;

    /// <summary>
    /// 火炮图
    /// </summary>
    [Tooltip("火炮图")]
    public GameObject imgBazooka;

    /// <summary>
    /// 武器按钮描述
    /// </summary>
    [Tooltip("武器按钮描述")]
    public UILabel labWeapon;

    /// <summary>
    /// 队伍按钮描述
    /// </summary>
    [Tooltip("队伍按钮描述")]
    public UILabel labTeam;

    /// <summary>
    /// 失败tips
    /// </summary>
    [Tooltip("失败tips")]
    public UILabel failTips;

    public UILabel level;

    /// <summary>
    /// 失败原因描述
    /// </summary>
    [Tooltip("失败原因描述")]
    public UILabel failDesc;

    /// <summary>
    /// 通关指引tips
    /// </summary>
    [Tooltip("通关指引tips")]
    public UILabel passLevelTips;
    #endregion

    /// <summary>
    /// 当前点击的按钮
    /// </summary>
    private GameObject curClickBtn;

    /// <summary>
    /// 是否载具关卡
    /// </summary>
    private bool isVehicleLevel = false;

    //面板初始化时，所有界面2秒后显示界面
    private float btnShowDelay = 2f;

    //各种功能界面延迟返回时间，防止连续点击导致的错误
    private float btnClickDelay = 1f;

    #region MonoLogics

    void Awake()
    {
        // Without a controller or HUD, the panel is neither registered nor hidden.
        if (FPlayerController.Instance == null)
        {
            return;
        }

        if (FPlayerController.Instance.myHUD == null)
        {
            return;
        }

        FPlayerController.Instance.myHUD.fightFail = this;
        this.gameObject.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(btnGun).onClick = OnBtnClick;
        UIEventListener.Get(btnSoldier).onClick = OnBtnClick;
        UIEventListener.Get(btnReturnMain).onClick = OnBtnClick;
        UIEventListener.Get(btnRetry).onClick = OnBtnClick;

        // The upgrade buttons cannot be clicked until Update shows the return and retry buttons.
        btnGun.collider.enabled = false;
        btnSoldier.collider.enabled = false;

    }

    void Update()
    {
        if (!btnReturnMain.activeSelf)
        {
            btnShowDelay -= RealTime.deltaTime;
            // The buttons are shown once less than 0.1 s remains, rather than waiting for zero.
            if (btnShowDelay < 0.1f)
            {
                btnReturnMain.SetActive(true);
                btnRetry.SetActive(true);

                btnGun.collider.enabled = true;
                btnSoldier.collider.enabled = true;
            }
        }

        // Debounce: the stored button is handled once, on the frame the delay crosses zero.
        if (btnClickDelay > 0)
        {
            btnClickDelay -= RealTime.deltaTime;
            if (btnClickDelay <= 0)
            {
                OnDelayBtnClick(curClickBtn);
            }
        }
    }
    #endregion



    #region Slot
    /// <summary>
    /// 某个按钮被点击
    /// </summary>
    private void OnBtnClick(GameObject btn)
    {
        // While a click is pending, further clicks are ignored.
        if (curClickBtn != null)
        {
            return;
        }

        curClickBtn = btn;
        btnClickDelay = 0.5f;

        btnGun.collider.enabled = false;
        btnSoldier.collider.enabled = false;
        btnRetry.collider.enabled = false;
        btnReturnMain.collider.enabled = false;
    }

    /// <summary>
    /// 某个按钮被点击延迟返回
    /// </summary>
    private void OnDelayBtnClick(GameObject btn)
    {
        // The pending button is cleared and the colliders switched back on before the exit call.
        curClickBtn = null;
        btnGun.collider.enabled = true;
        btnSoldier.collider.enabled = true;
        btnRetry.collider.enabled = true;
        btnReturnMain.collider.enabled = true;

        if (btn == btnGun)
        {
            // On vehicle levels the same two buttons lead to the bazooka and carrier upgrades
            // instead of weapon and mercenary.
            if (isVehicleLevel)
            {
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.UpgradeBazooka);
            }
            else
            {
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.UpgradeWeapon);
            }
        }
        else if (btn == btnSoldier)
        {
            if (isVehicleLevel)
            {
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.UpgradeCarrier);
            }
            else
            {
                FGlobalMiscData.Instance.ExitGameInner(EExitGameType.UpgradeLansquenet);
            }
        }
        else if (btn == btnReturnMain)
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        }
        else if (btn == btnRetry)
        {
            FGlobalMiscData.Instance.ExitGameInner(EExitGameType.PlayAgain);
        }
    }
    #endregion

    #region Methods
    public void Show()
    {
        if (FGlobalMiscData.Instance.IsExpeditionMode())
        {
            // In expedition mode, a crusade report request is sent before the panel is filled.
            FGameRoot.Instance.expeditionMgr.HandleCrusadeReportReq(false, false);
        }

        // These buttons stay hidden until Update shows them after btnShowDelay.
        btnReturnMain.SetActive(false);
        btnRetry.SetActive(false);
        transform.localPosition = Vector3.zero;
        this.gameObject.SetActive(true);

        int iLevelID = FGlobalMiscData.ProgressInfo.CurLevelID;
        // The level id is split by decimal position. For example, 3002015 gives mission 3, type 2
        // (id / 1000 % 1000) and sub-level 15 (id % 1000), so the title reads "3-15 " followed by
        // the level name.
        int missionId = iLevelID / 1000000;
        FSubLevel levelInfo = FSectionMgr.Instance.GetSublevel(iLevelID);
        if (levelInfo != null)
        {
            if (FGlobalMiscData.Instance.IsExpeditionMode())
            {
                // Expedition titles use the expedition index plus one instead of the mission and
                // sub-level numbers.
                level.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700632), FGameRoot.Instance.expeditionMgr.curExpeditionIdx + 1);
            }
            else
            {
                level.text = missionId.ToString() + "-";
                if (levelInfo.isElite)
                {
                    // Elite levels are numbered from the last three digits of their required
                    // sub-level, using a format string.
                    level.text += string.Format(FTableMgr.Instance.GetPopMsgStr(222), (levelInfo.requiredSubLevelID % 1000 % 1000));
                }
                else
                {
                    level.text += (levelInfo.subLevelId % 1000 % 1000) + " ";
                }
                level.text += levelInfo.name;
            }
            

            // Stored for OnDelayBtnClick, where it picks the vehicle or non-vehicle upgrade exits.
            isVehicleLevel = levelInfo.levelType == ELevelType.Vehicle;

            imgSolider.SetActive(!isVehicleLevel);
            imgGun.SetActive(!isVehicleLevel);

            imgCarrier.SetActive(isVehicleLevel);
            imgBazooka.SetActive(isVehicleLevel);
            if (isVehicleLevel)
            {
                labTeam.text = FTableMgr.Instance.GetPopMsgStr(344);
                labWeapon.text = FTableMgr.Instance.GetPopMsgStr(345);
            }
            else
            {
                labTeam.text = FTableMgr.Instance.GetPopMsgStr(346);
                labWeapon.text = FTableMgr.Instance.GetPopMsgStr(347);
            }
            failTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(348), labWeapon.text, labTeam.text);
        }

        // The failure reason is hidden unless the game's fail task has a description.
        failDesc.gameObject.SetActive(false);
        if (FGameManager.Instance != null && FGameManager.Instance.GameFailTask != null && FGameManager.Instance.GameFailTask.Desc != null)
        {
            failDesc.text = string.Format(FTableMgr.Instance.GetPopMsgStr(349), FGameManager.Instance.GameFailTask.Desc);
            failDesc.gameObject.SetActive(true);
        }

        //普通难度和困难难度的关卡判断是否在连续失败2次后显示提示（现实提示的时候不显示武器的升级和角色的升级）
        if (levelInfo != null && FGameRoot.Instance.levelMgr.GetLevelScore(iLevelID) == null && !levelInfo.isElite)
        {
            int failNum = 0;
            //关卡类型
            int idType = iLevelID / 1000 % 1000;
            // Types 1, 2 and 3 increment the matching static counter; any other type leaves
            // failNum at 0, so the tip never appears. The counters are static and are not reset
            // here, so they carry across attempts.
            switch (idType)
            {
                case 1:
                    {
                        failNum = ++FGlobalMiscData.NormalLevelFailRecored;
                    }
                    break;
                case 2:
                    {
                        failNum = ++FGlobalMiscData.HardLevelFailRecored;
                    }
                    break;
                case 3:
                    {
                        failNum = ++FGlobalMiscData.NightmareLevelFailRecored;
                    }
                    break;
            }

            //判断是否连续失败两次
            if (failNum >= 2)
            {
                // From the second counted failure on, the upgrade buttons and the failure tip are
                // replaced by the level's failure tip.
                btnSoldier.SetActive(false);
                btnGun.SetActive(false);

                failTips.gameObject.SetActive(false);
                passLevelTips.transform.parent.gameObject.SetActive(true);
                passLevelTips.text = levelInfo.TipOnFailure;
            }
        }

        // The tutorial event is fired last, after the panel content is set.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(TutorialEventDefs.Tutorial_SHOW_FIGHTFAIL, null, null);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    #endregion
}
