/*
 * Shows the in-game share panel for a won team PVE stage. Show first checks its input and loads
 * both background halves for the current section. It then hides every player slot and effect and
 * fills one slot per result entry, up to playerNum. Finally it marks the current difficulty,
 * restarts the tweeners and particle replays, records itself as the share manager's current panel
 * and activates. Awake gathers the tweeners and particle replayers, registers on the player HUD
 * and reads the display time; OnDestroy removes the HUD reference.
 */
using System;
using System.Text;
using UnityEngine;


public class FSharePVEWinPanel : FSharePanelBase
{
    /// <summary>
    /// One result slot on the panel. Each field is a widget assigned in the scene, and Show fills
    /// it from one result entry.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public GameObject playerRoot;
        public UITexture HeadIcon;
        public UILabel Name;
        public UILabel Score;
        //伤害贡献度
        public UILabel damageLabel;
        public GameObject MVPObj;
    }

    public PlayerData[] players;
    /// <summary>
    /// Optional highlight objects matched to players by index: filling slot i turns on effects[i]
    /// when that element exists.
    /// </summary>
    public GameObject[] effects;
    public GameObject easyObj;
    public GameObject normalObj;
    public GameObject HardObj;
    public GameObject HellObj;
    public UITexture bgLeft;
    public UITexture bgRight;

    private UITweener[] twns;

    /// <summary>
    /// Child particle replayers, collected in Awake and replayed each time Show runs.
    /// </summary>
    private UnpauseParticleSystem[] UnPar;

    public override void Awake()
    {
        
        twns = this.gameObject.GetComponentsInChildren<UITweener>();
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = false;
            }
        }

        UnPar = this.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();

        base.Awake();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVEWin = this;
        }

        panelStyle = FShareManager.PanelStyle.InGame;

        if (FShareManager.Instance != null)
        {
            showTime = FShareManager.Instance.sharePVEWinTime;
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.sharePVEWin = null;
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show(FTeamPveResultPlayer[] PlayerDatas, int playerNum, int totalDamage)
    {
        //检查数据合法性
        if (PlayerDatas == null || PlayerDatas.Length <= 0)
        {
            return;
        }

        if (playerNum <= 0)
        {
            return;
        }

        // A non-positive total damage is raised to 1. The percentages shown come from each entry's
        // own DamagenPercent.
        if (totalDamage <= 0)
        {
            totalDamage = 1;
        }

        //设置bg
        SetBg();

        //等待时间置0
        ResetWaitAction();



        //遍历赋值
        if (players != null)
        {
            // All slots are hidden first, so slots left over from an earlier, larger team do not
            // stay visible.
            for (int i = 0; i < players.Length; ++i)
            {
                if (players[i] != null)
                {
                    players[i].playerRoot.SetActive(false);
                }
            }
        }

        if (effects != null && effects.Length > 0)
        {
            for (int i = 0; i < effects.Length; ++i)
            {
                if (effects[i] != null)
                {
                    effects[i].SetActive(false);
                }
            }
        }

        // A slot is filled only when the index lies inside playerNum, PlayerDatas and players, and
        // both entries are non-null. For example, playerNum 4 with three slots fills slots 0 to 2.
        for (int i = 0; i < playerNum; ++i)
        {
            if (players != null && i < PlayerDatas.Length && i < players.Length && players[i] != null && PlayerDatas[i] != null)
            {
                //头像
                players[i].HeadIcon.mainTexture = PlayerDatas[i].HeadIcon.mainTexture;

                //名字
                players[i].Name.text = PlayerDatas[i].Name.text;

                //分数
                players[i].Score.text = PlayerDatas[i].ScoreNum.ToString();

                //伤害
                int percentNum = PlayerDatas[i].DamagenPercent;
                // The percent is shown as a whole number followed by a percent sign, so 37 becomes
                // "37%".
                players[i].damageLabel.text = percentNum + "%";

                //显示/隐藏
                players[i].playerRoot.SetActive(true);

                //MVP显示/隐藏
                if (players[i].MVPObj != null)
                {
                    // The MVP marker follows the entry's isMVP flag and is turned off for other
                    // players, so a reused slot does not keep an old marker.
                    players[i].MVPObj.SetActive(PlayerDatas[i].isMVP);
                }

                //光效显示
                if (effects != null && effects.Length > 0 && i < effects.Length)
                {
                    if (effects[i] != null)
                    {
                        effects[i].SetActive(true);
                    }
                }
            }
        }

        //难度设置
        SetHard();

        //UITweener 击活
        if (twns != null)
        {
            for (int i = 0; i < twns.Length; ++i)
            {
                twns[i].ResetToBeginning();
                twns[i].enabled = true;
            }
        }

        if (UnPar != null)
        {
            for (int i = 0; i < UnPar.Length; ++i)
            {
                if (UnPar[i] != null)
                {
                    UnPar[i].Replay();
                }
            }
        }

        //显示
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.PVEWIN;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置背景
    /// </summary>
    public void SetBg()
    {
        // The stage config is looked up by the current section index. Its left and right
        // share-image names are each appended to the ShareImagePath default value after a slash to
        // build the texture paths.
        tdrStruct.ResPVETeamLevelCfg cfg = FTableMgr.Instance.pveTeamLevelCfg.GetRecord(FTeamPVEMgr.Instance.curSectionIdx);
        //左边
        if (bgLeft)
        {
            string pathLeft = FDefaultValues.Instance.GetString("ShareImagePath") + "/" + FTableMgr.BytesToString(ref cfg.szShareMapPathLeft);
            FResourceMgr.Instance.LoadTexture(bgLeft, pathLeft);
        }

        //右边
        if (bgRight)
        {
            string pathRight = FDefaultValues.Instance.GetString("ShareImagePath") + "/" + FTableMgr.BytesToString(ref cfg.szShareMapPathRight);
            FResourceMgr.Instance.LoadTexture(bgRight, pathRight);
        }
    }

    /// <summary>
    /// 设置在右下角显示的难度
    /// </summary>
    public void SetHard()
    {
        // All four markers are hidden first, and then at most one is shown by curHardType: 1
        // easyObj, 2 normalObj, 3 HardObj, 4 HellObj. Any other value, or a missing team PVE
        // manager, leaves none visible.
        if (easyObj)
        {
            easyObj.SetActive(false);
        }

        if (normalObj)
        {
            normalObj.SetActive(false);
        }

        if (HardObj)
        {
            HardObj.SetActive(false);
        }

        if (HellObj)
        {
            HellObj.SetActive(false);
        }

        if (FTeamPVEMgr.Instance != null)
        {
            //简单
            if (FTeamPVEMgr.Instance.curHardType == 1)
            {
                if (easyObj)
                {
                    easyObj.SetActive(true);
                }
            }

            //普通
            else if (FTeamPVEMgr.Instance.curHardType == 2)
            {
                if (normalObj)
                {
                    normalObj.SetActive(true);
                }
            }

            //困难
            else if (FTeamPVEMgr.Instance.curHardType == 3)
            {
                if (HardObj)
                {
                    HardObj.SetActive(true);
                }
            }

            //地狱
            else if (FTeamPVEMgr.Instance.curHardType == 4)
            {
                if (HellObj)
                {
                    HellObj.SetActive(true);
                }
            }

        }
    }

    public override void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
