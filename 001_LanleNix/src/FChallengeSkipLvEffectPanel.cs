/*
 * Plays the skip-level animation. A sight marker slides onto the chosen level and the map scrolls
 * back. Then a plane crosses the earlier levels, spawning explosions and releasing their rewards,
 * and an account panel rolls up the totals, optionally applies a crit multiplier and enters the
 * game. Show resets state through Init and starts the first stage. Update then polls every stage
 * each frame, and each stage runs only while its flag is set, with the end of one stage raising
 * the flag of the next. Levels are child objects of shakeFuc found by name, and the score, gold
 * and challenge-point totals grow through the public Add methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using tsf4g_tdr_csharp;

/// <summary>
/// Init sets every level item to Lock, and ShowChooseLevel then marks items up to and including the
/// target as Passed and leaves the rest as Lock.
/// </summary>
public enum FChallengeLevelState
{
    Lock = 0,
    Passed,
    InProgress,
}

public class FChallengeSkipLvEffectPanel :  MonoBehaviour{

    /// <summary>
    /// Sizes levelObj and skipLvItem; the index passed to Show is used directly into levelObj, so
    /// it must be below this.
    /// </summary>
    private const int MAX_LEVEL_NUM             = 51;       //跳关地图创建的总关卡数
    /// <summary>
    /// Fallback timer for EnterGame, used by Show when the plane tween or the account panel is not
    /// assigned.
    /// </summary>
    private const float Anim_Max_Time           = 13f;      //进入默认的最大事件
    private const float Lock_Target_Anim_Speed  = 400f;     //动画中镜头走到目标关卡的速度
    /// <summary>
    /// The sight starts 476 units left of the target level's X at a fixed Y of 430. For a target at
    /// x 300 it starts at (-176, 430).
    /// </summary>
    private const float Lock_Target_Anim_Init_PosX_Offset = -476f;//动画中镜头的初始点相对目标关卡索引的X偏移
    private const float Lock_Target_Anim_Init_PosY = 430f;         //动画中镜头的初始点Ｙ
    private const float Lock_Target_Anim_End_Stay  = 1f;            //当镜头走到目标关卡后的停留时间
    private const float Map_Back_Speed             = 1000f;         //当镜头走到目标关卡后uiMapBack的速度

    /// <summary>
    /// Used by ShowAccountPanel when there is no score roll-up label whose end callback could
    /// trigger entering the game.
    /// </summary>
    private const float Enter_Game_Delay = 5.5f;    //如果没有血条，需要延长时间到进入游戏

	public UIWidget DragWidget;	//场景UI

	/// <summary>
	/// Minimum time between two explosions; UpdateInterTime arms isThrow01 once this much time has
	/// built up.
	/// </summary>
	public float 			InterTime01 = 0.15f; 		//飞机每个爆炸的间隔
	/// <summary>
	/// Explosions are placed at a random Y within plus or minus this distance of the plane's local
	/// Y.
	/// </summary>
	public float				devationDis01 = 170f;		//炸弹y轴偏移

	public Transform		levelParent;				//爆炸所在父物体
	public TweenPosition 	tweenPosParent;				//关卡地图移动的tween.默认设置效果为Once
	public FChallengeSkipShake 	shakeFuc;				//震动相关

	public GameObject		plane;						//飞机
	public GameObject		map;						//地图
	public TweenPosition 	tweenPosPlane;				//飞机移动的tween.默认设置效果为Once

	public GameObject 			chooseEffectBig;		//吹泡泡环大闪光prefab
	public GameObject 			chooseEffectSmall;		//吹泡泡环小闪光prefab

	public GameObject 			explosionEffectBig;		//大爆炸,独立控制是否显示
	public GameObject				explosionEffectSmall;	//小爆炸,独立控制是否显示

	private GameObject[] 	levelObj;					//每个关卡GameObject
    private FChallengeSkipLvItem[] skipLvItem;                  //每个关卡的Item脚本
    private int nowLvIndex = 0;                                 //当前选择的关卡
    private bool isEndShake = false;                        //震动的是停止了
    /// <summary>
    /// True means one explosion is ready to spawn; ShowOneExplosition clears it and resets the
    /// timer.
    /// </summary>
    private bool isThrow01 = false;						//第几炸弹已经创建
	private float addTime01 = 0;						//间隔时间目前的值

    public GameObject volumBegin;       //初始化音乐
    public GameObject volumEnd;     //结束时候震动

    public AudioClip[] boomAudio;       //爆炸音乐

    public GameObject 			flyLabel;					//飞行的文字
	public GameObject			flyTex;						//飞行物体

    public FchlgSkipScoreBar scoreBar;      //挑战分数TB
    private int curScore = 0;       //分数
    private int curChlg = 0;        //挑战点
    private int curGold = 0;        //金币
    public UILabel chlgMoneyLabel;      //挑战点数量相关UILabel
    public UILabel goldMoneyLabel;      //金币素亮相关UILabel

    public GameObject accountPanel; //账户界面

    public FScrollAddLabel scrollAddLabel;        //计分板SB
    public FScrollAddLabel scrollAddGoldLabel;        //金额SB
    public FScrollAddLabel scrollAddChlgLabel;        //挑战点SB

    public GameObject critObj;      //暴怒图标
    public UILabel critNumLabel;    //暴怒倍数
    /// <summary>
    /// Show clamps this to at least 1, and only values above 1 show the crit icon or change the
    /// score.
    /// </summary>
    private float critNum = 2f;     //暴怒倍数默认值
    private float delayShowCritTime = 0.4f;     //暴怒图标显示延迟时间
    private bool isDelayCrit = false;       //是否延迟显示暴怒
    private float addDelayTime = 0f;
    private bool isDelayEnterGame = false;      //是否延迟后进入游戏
    private float addGameDelayTime = 0.0f;
    /// <summary>
    /// Measured from ScrollEndLastCallBack, in the same frame as the crit delay starts, so the crit
    /// appears at 0.4 s and the game is entered at 2.7 s.
    /// </summary>
    private float delayEnterGameTime = 2.7f;    //延迟后进入游戏时间

    public GameObject   zuobiaoObj;     //瞄准镜

    private bool isUpatePlaneBegin = false;     //是否更新镜头位置
    private bool isShowTargetLocking = false;   //是否需要目标点动画
    private float targetAnimPosX = 0f;          //目标点动画相关X值
    private float targetAnimPosY = 0f;          //目标点动画相关Y值

    private float mapMoveSpeed = 0f;        //背景移动速度
    private float startMapPosX = 0f;        //背景移动的起始Ｘ坐标
    private float endMapPosX = 0f;      //背景移动的终点Ｘ坐标
    /// <summary>
    /// Raised one second after the sight reaches its target; PlayMapBackAnim then returns the map
    /// to startMapPosX.
    /// </summary>
    private bool isShowMapBack = false;      //是否需要背景移动到初始位置
    /// <summary>
    /// Raised when the plane starts; the map only scrolls once the plane has also passed
    /// startMoveMapPos.
    /// </summary>
    private bool isUpateMapBegin = false;    //是否背景继续移动

    /// <summary>
    /// Turns true when the plane passes startMoveMapPos, and it gates both the map scroll and the
    /// plane's speed compensation.
    /// </summary>
    private bool isPlaneMoveToSpecialPos = false;           //飞机是否已经移动到终点

    private bool isNewChlg = false;            //是否是新挑战

    /// <summary>
    /// Registers with the HUD, looks up every level by child name and hides all effects and panels.
    /// Missing children log an error and leave a null slot that later loops skip.
    /// </summary>
    void Awake(){
		FFrontEndHUD.Instance.ChlgSkipLvEffectPanel = this;			//往界面管理器挂载
        levelObj = new GameObject[MAX_LEVEL_NUM];
        skipLvItem = new FChallengeSkipLvItem[MAX_LEVEL_NUM];

        Transform levelTranForm = null;             //读取每个关卡
        FChallengeSkipLvItem skipLv = null;
        for (int i = 0; i < levelObj.Length; i++)
        {
            // Builds a two-digit name from the 1-based index, so i = 0 looks for "level01" and i =
            // 50 looks for "level51".
            levelTranForm = shakeFuc.transform.FindChild("level" + ((i + 1) / 10).ToString() + ((i + 1) % 10).ToString());
            if (null == levelTranForm)
            {
                FFileLogger.LogError("FChallengeSkipLvEffectPanel:: Awake() level" + (i + 1).ToString() + "can't find");
                continue;
            }
            levelObj[i] = levelTranForm.gameObject;
            skipLv = levelTranForm.GetComponent<FChallengeSkipLvItem>();
            if (null == skipLv)
            {
                FFileLogger.LogError("FChallengeSkipLvEffectPanel:: Awake() lvItem" + (i + 1).ToString() + "can't find");
                continue;
            }
            skipLvItem[i] = skipLv;
        }

        gameObject.SetActive(false);

        if (chooseEffectBig)
        {
            chooseEffectBig.SetActive(false);
        }
        if (chooseEffectSmall)
        {
            chooseEffectSmall.SetActive(false);
        }
        if (explosionEffectBig)
        {
            explosionEffectBig.SetActive(false);
        }
        if (explosionEffectSmall)
        {
            explosionEffectSmall.SetActive(false);
        }

        if (null != shakeFuc)
        {
            shakeFuc.Stop();
        }

        if (volumBegin)
        {
            volumBegin.SetActive(false);
        }
        if (volumEnd)
        {
            volumEnd.SetActive(false);
        }
        if (chlgMoneyLabel)
        {
            chlgMoneyLabel.text = "0";  //默认为０
        }
        if (goldMoneyLabel)
        {
            goldMoneyLabel.text = "0";//默认为０
        }
        if (scoreBar)
        {
            scoreBar.SetScore(0);   //默认为０
        }
        if (flyLabel)
        {
            flyLabel.SetActive(false);  
        }
        if (flyTex)
        {
            flyTex.SetActive(false);
        }

        if (critObj)
        {
            critObj.SetActive(false);
        }

        if (zuobiaoObj)
        {
            zuobiaoObj.SetActive(false);
        }

        if (accountPanel)
        {
            accountPanel.SetActive(false);
        }
    }

    void Start()
    {
        if (DragWidget != null)
        {
            // Shifts the drag widget left once by the layout offset.
            DragWidget.transform.localPosition += new Vector3(-FLayoutConst.offsetW, 0, 0);
        }
    }

	/// <summary>
	/// Every stage method is called each frame and returns early unless its own flag is set, so the
	/// order of the calls only matters within a single frame.
	/// </summary>
	void Update ()
    {
        PlayTargetChooseAnim();
        PlayMapBackAnim();
		ShowExplotion ();
        UpdateCritDoing();
        UpdateEnterGameDoing();
        UpdateMovePlane();
        UpdateMoveMap();
	}

    //onShow index：当前选择的关卡
    public void Show (int index, float chlgCritNum, bool isNewChallenge = true) 
    {
        if (0 >= index)
        {
            FFileLogger.LogError("FChallengeSkipLvEffectPanel::Show() index is error, index:" + index);
            return;
        }
        isNewChlg = isNewChallenge;
        nowLvIndex = index;
        // A multiplier of 0.5 becomes 1, so it shows no crit.
        critNum = chlgCritNum;
        if (critNum <= 1)
        {
            critNum = 1;
        }
        if ( FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.PVPBeInviteTips != null)
        {
            FFrontEndHUD.Instance.PVPBeInviteTips.gameObject.SetActive(false);       //隐藏邀请
        }

        // Cleared again by EnterGame and by OnDestroy.
        FChallengeManager.isInSkipLvPanel = true;

        FFileLogger.Log("FChallengeSkipLvEffectPanel.nowLvIndex:" + nowLvIndex);

        // Must run before StartTargetChooseAnim, because the animation depends on the sight start
        // and the map end position computed here.
        Init();

        if (null == tweenPosPlane || null == accountPanel)
        {
            base.CancelInvoke("EnterGame");
            base.Invoke("EnterGame", Anim_Max_Time);
        }

        StartTargetChooseAnim();    //开始动画
    }

    private void Init() 
    {
        InitTargetLock();
        InitMapMove();
        InitLevelData();
        isEndShake = false;
        isThrow01 = false;
        addTime01 = 0;
        isUpatePlaneBegin = false;
        isPlaneMoveToSpecialPos = false;
        if (scrollAddLabel)
        {
            // Restores the score label's scale before it is shown again.
            scrollAddLabel.transform.localScale = Vector3.one;  //防止scorll()
        }

        //重置为锁定状态
        if (null != skipLvItem)
        {
            for (int i = 0; i < skipLvItem.Length; i++)
            {
                if (null != skipLvItem[i])
                {
                    skipLvItem[i].SetChallengeLevelInfo(FChallengeLevelState.Lock);
                }
            }
        }

        if (null != tweenPosPlane)
        {
            tweenPosPlane.enabled = false;
        }
        if (plane)
        {
            plane.SetActive(false);
        }

        gameObject.SetActive(true);
        FFrontEndHUD.Instance.backgroundmusic.StopBGMusic();
    }

    private void InitTargetLock()
    {
        isShowTargetLocking = false;
        targetAnimPosX = levelObj[nowLvIndex].transform.localPosition.x;
        targetAnimPosY = levelObj[nowLvIndex].transform.localPosition.y;
        // Places the sight at the offset start point computed from the target's local position.
        zuobiaoObj.transform.localPosition = new Vector3(targetAnimPosX + Lock_Target_Anim_Init_PosX_Offset, Lock_Target_Anim_Init_PosY, 0);
        if (zuobiaoObj)
        {
            zuobiaoObj.SetActive(false);
        }
    }

    private void StartTargetChooseAnim()
    {
        if (volumBegin)
        {
            volumBegin.SetActive(true);
        }

        // Jumps the map to its scrolled end position right away, so the target level is on screen
        // while the sight moves; PlayMapBackAnim and UpdateMoveMap later move it back and then
        // forward again.
        map.transform.localPosition = new Vector3(endMapPosX, map.transform.localPosition.y, map.transform.localPosition.z);
        if (zuobiaoObj)
        {
            zuobiaoObj.SetActive(true);
        }
        isShowTargetLocking = true;
    }

    /// <summary>
    /// Moves the sight in two legs at 400 units/s: first down until its Y reaches the target, then
    /// right until its X reaches the target, after which it snaps onto the target. Dropping from
    /// 430 to 30 takes 1 s, and crossing the 476 offset takes about 1.19 s.
    /// </summary>
    private void PlayTargetChooseAnim()
    {
        if (!isShowTargetLocking)
        {
            return;
        }
        if (null == zuobiaoObj)
        {
            FFileLogger.LogError("FChallengeSkilLvEffectPanel::zuobiaoObj() map is null" );
            return;
        }
        if (zuobiaoObj.transform.localPosition.y > levelObj[nowLvIndex].transform.localPosition.y)
        {
            zuobiaoObj.transform.localPosition -= new Vector3(0, Time.deltaTime * Lock_Target_Anim_Speed, 0);
        }
        else if(zuobiaoObj.transform.localPosition.x < levelObj[nowLvIndex].transform.localPosition.x)
        {
            zuobiaoObj.transform.localPosition = new Vector3(zuobiaoObj.transform.localPosition.x, levelObj[nowLvIndex].transform.localPosition.y, zuobiaoObj.transform.localPosition.z);
            zuobiaoObj.transform.localPosition += new Vector3(Time.deltaTime * Lock_Target_Anim_Speed, 0, 0);
        }
        else
        {
            zuobiaoObj.transform.localPosition = new Vector3(levelObj[nowLvIndex].transform.localPosition.x, levelObj[nowLvIndex].transform.localPosition.y, 0);
            PlayTargetChooseAnimEnd();
        }
    }

    /// <summary>
    /// Highlights the chosen level, then waits Lock_Target_Anim_End_Stay (1 s) before the map
    /// starts moving back.
    /// </summary>
    private void PlayTargetChooseAnimEnd()
    {
        isShowTargetLocking = false;
        ShowChooseLevel();

        base.CancelInvoke("StartMapBack");
        base.Invoke("StartMapBack", Lock_Target_Anim_End_Stay); 
    }

    private void StartMapBack()
    {
        base.CancelInvoke("StartMapBack");
        isShowMapBack = true;
    }

    //计算背景移动相关数据
    private void InitMapMove()
    {
        float dis = levelObj[nowLvIndex].transform.localPosition.x - levelObj[6].transform.localPosition.x;

        if(dis < 0)
        {
            startMapPosX = map.transform.localPosition.x;
            endMapPosX = startMapPosX;
            return;
        }
        else
        {
            startMapPosX = map.transform.localPosition.x;
            endMapPosX = startMapPosX - dis;
            mapMoveSpeed = updatePlaneSpeed;       //速度与补偿镜头一致
        }
        isUpateMapBegin = false;
        isShowMapBack = false;
    }

    private void PlayMapBackAnim()
    {
        if (!isShowMapBack)
        {
            return;
        }

        if (null == map)
        {
            FFileLogger.LogError("FChallengeSkilLvEffectPanel::PlayMapBackAnim() map is null");
            return;
        }
        // Moves right at 1000 units/s until it reaches the start X and then snaps onto it; from
        // -700 this takes 0.7 s.
        if (map.transform.localPosition.x < startMapPosX)
        {
            map.transform.localPosition += new Vector3(Time.deltaTime * Map_Back_Speed, 0, 0);
        }
        else
        {
            map.transform.localPosition = new Vector3(startMapPosX, map.transform.localPosition.y, 0);
            PlayMapBackAnimEnd();
        }
    }

    private void PlayMapBackAnimEnd()
    {
        isShowMapBack = false;
        StartMovePlane();
    }

    //根据一定条件更新背景移动
    private void UpdateMoveMap()
    {
        // Scrolls left at mapMoveSpeed until it reaches endMapPosX, and only after the plane has
        // passed startMoveMapPos.
        if (isUpateMapBegin && isPlaneMoveToSpecialPos)//需先等到了飞机移动到指定位置
        {
            if (map)
            {
                map.transform.localPosition -= new Vector3(Time.deltaTime * mapMoveSpeed, 0, 0);
            }
            if (map.transform.localPosition.x <= endMapPosX)
            {
                isUpateMapBegin = false;
            }
        }
    }

    //开始移动飞机
    private void StartMovePlane()                       
    {
        if (plane)
        {
            plane.SetActive(true);
        }
		StartUpdateMovePlane ();
		if(null != shakeFuc){
            shakeFuc.SetSmothBegin(4, 4, 5);
		}
    }

    /// <summary>
    /// The plane crosses from local X -1200 to 1200; at 570 units/s, with no map scroll, this takes
    /// about 4.2 s.
    /// </summary>
    private float startPosX = -1200f;
    private float endPosX = 1200;     //移到某个固定的位置
    private float updatePlaneSpeed = 570f;  //飞机移动速度
    /// <summary>
    /// Plane X past which the map scroll may begin.
    /// </summary>
    private float startMoveMapPos = -82f;
    //开始自动移动飞机
	private void StartUpdateMovePlane(){                 
		// The plane restarts at the left edge at a fixed Y of 7 each time.
		plane.transform.localPosition = new Vector3 (startPosX, 7f, 0);
        isUpatePlaneBegin = true;
        isUpateMapBegin = true;
    }

    //自动更新飞机
	private void UpdateMovePlane(){
        if (isUpatePlaneBegin)
        {
            if (plane)
            {
                // While the map is scrolling, the plane's own speed is reduced by the map speed;
                // with both at 570 its local X holds still until the map reaches its end, and then
                // it moves at the full 570. Mathf.Max stops it from moving backwards.
                float temp = isPlaneMoveToSpecialPos && isUpateMapBegin ? updatePlaneSpeed - mapMoveSpeed : updatePlaneSpeed;  //地图背景会有移动的时间，移动到终点后不需要补偿镜头
                temp = Mathf.Max(0, temp);
                plane.transform.localPosition += new Vector3(Time.deltaTime * temp, 0, 0);
            }
            if (plane.transform.localPosition.x > startMoveMapPos)
            {
                isPlaneMoveToSpecialPos = true;
            }

            // Reaching endPosX ends the flight and hands over to the account panel.
            if (plane.transform.localPosition.x >= endPosX)
            {
                isUpatePlaneBegin = false;
                ShowAccountPanel();
            }
        }
	}

    //读取相关数据
    private void InitLevelData()
    {
        //读取相关数据
        List<FChallengeStageRewardData> chlgList = new List<FChallengeStageRewardData>();
        List<FChallengeStageRewardData> awardList = new List<FChallengeStageRewardData>();
        if (null == FGlobalPlayerData.Instance.ChlgStageRewardDataList)
        {
            return;
        }
        for (int i = 0; i < FGlobalPlayerData.Instance.ChlgStageRewardDataList.Count; i++)
        {
            if (null == FGlobalPlayerData.Instance.ChlgStageRewardDataList[i])
            {
                continue;
            }
            if (FGlobalPlayerData.Instance.ChlgStageRewardDataList[i].levelType == ELevelType.Challenge)
            {
                chlgList.Add(FGlobalPlayerData.Instance.ChlgStageRewardDataList[i]);
            }
            else if (FGlobalPlayerData.Instance.ChlgStageRewardDataList[i].levelType == ELevelType.Award)
            {
                awardList.Add(FGlobalPlayerData.Instance.ChlgStageRewardDataList[i]);
            }
        }
        if (null == skipLvItem || null == chlgList || 0 >= nowLvIndex)
        {
            return;
        }
        for (int i = 0; i < nowLvIndex; i++)
        {
            if (i >= skipLvItem.Length || null == skipLvItem[i] || i >= chlgList.Count || null == chlgList[i])
            {
                continue;
            }
            skipLvItem[i].Init(chlgList[i].iScore, chlgList[i].gold, chlgList[i].chlgMoney, chlgList[i].astItemsDropUnit[0].iResId);
            if (i % 3 == 2)//每第三关包括宝箱的加物品奖励,数量也要累加
            {
                int index = i/3;
                if (null == awardList || awardList.Count <= index || null == awardList[index])
                {
                    continue;
                }
                skipLvItem[i].score += awardList[index].iScore;
                skipLvItem[i].gold += awardList[index].gold;
                skipLvItem[i].chlgMoney += awardList[index].chlgMoney;
                // Keeps the item from the challenge entry when it is non-zero, and otherwise takes
                // the award entry's item.
                skipLvItem[i].itemResId = skipLvItem[i].itemResId == 0 ? awardList[index].astItemsDropUnit[0].iResId : skipLvItem[i].itemResId;
                if (skipLvItem[i].itemResId != 0 && !isNewChlg)
                {
                    // Only replayed challenges credit the pickup here; new challenges skip it.
                    FGlobalPlayerData.Instance.AddPickupItem(skipLvItem[i].itemResId, 1); //要等到看到了物品后才增加,新挑战默认为0，不需要叠加
                }
            }
        }
    }

    //动画播放完后回调
    public void ShowAccountPanel()
    {
        if (null != accountPanel)
        {
            accountPanel.SetActive(true);
        }
        if (null != scrollAddGoldLabel)
        {
            scrollAddGoldLabel.BeginDelayScroll(0, curGold, null, 0.1f);
        }
        if (null != scrollAddChlgLabel)
        {
            scrollAddChlgLabel.BeginDelayScroll(0, curChlg, null, 0.1f);
        }

        //显示计分板动画
        if (null != scrollAddLabel)
        {
            scrollAddLabel.BeginDelayScroll(0, curScore, ScrollEndLastCallBack, 0.3f);
        }
        else//如果没有Scroll机制，依据时间持续时间
        {
            base.CancelInvoke("EnterGame");
            base.Invoke("EnterGame", Enter_Game_Delay);
        }
    }

    //显示暴怒倍数
    private void ShowCrick()
    {
        base.CancelInvoke("ShowCrick");
        if (1 < critNum && null != critObj)
        {
            critObj.SetActive(true);
            if (critNumLabel)
            {
                critNumLabel.text = critNum.ToString();
            }
        }
    }

    //显示暴怒倍数或者直接进入游戏
    public void CrikOrEnterGame()
    {
        if (1 < critNum)
        {
            if (null != critObj)
            {
                critObj.SetActive(true);
                if (critNumLabel)
                {
                    critNumLabel.text = critNum.ToString();
                }
            }
            if (null != scrollAddLabel)
            {
                scrollAddLabel.BeginDelayScroll(0, (int)(curScore * critNum), ScrollEndLastCallBack, 2f);
            }
        }
        else
        {
            StartDelayEnterGame();
        }
    }

    //计分板滚动到最后回调
    private void ScrollEndLastCallBack()
    {
        StartDelayCrit();
        StartDelayEnterGame();
    }

    //开始延迟显示暴怒图标
    private void StartDelayCrit()
    {
        isDelayCrit = true;
        addDelayTime = 0;
    }

    //开始延迟进入游戏
    private void StartDelayEnterGame()
    {
        isDelayEnterGame = true;
        addGameDelayTime = 0;
    }

    //显示暴怒图标
    private void UpdateCritDoing()
    {
        if (isDelayCrit)
        {
            addDelayTime += Time.deltaTime;
            if (addDelayTime >= delayShowCritTime)
            {
                addDelayTime = 0;
                isDelayCrit = false;
                ShowCrick();
                if (1 < critNum)
                {
                    AddScore((int)(curScore * critNum) - curScore);
                    scrollAddLabel.SetCritScore(curScore);
                }
            }
        }
    }

    //动画结束后进游戏
    private void UpdateEnterGameDoing()
    {
        if (isDelayEnterGame)
        {
            addGameDelayTime += Time.deltaTime;
            if (addGameDelayTime >= delayEnterGameTime)
            {
                addGameDelayTime = 0;
                isDelayEnterGame = false;
                EnterGame();
            }
        }
    }

    //显示选择的关卡
    private void ShowChooseLevel()
    {
        ShowChooseLv(nowLvIndex);
        //置亮之前的关卡
        if (null != skipLvItem)
        {
            for (int i = 0; i < skipLvItem.Length; i++)
            {
                if (null != skipLvItem[i])
                {
                    if (i <= nowLvIndex)
                    {
                        skipLvItem[i].SetChallengeLevelInfo(FChallengeLevelState.Passed);
                    }
                    else
                    {
                        skipLvItem[i].SetChallengeLevelInfo(FChallengeLevelState.Lock);
                    }
                }
            }
        }
    }

    //显示爆炸动画
    private void ShowExplotion()
    {
        if (!isUpatePlaneBegin)
        {
            return;
        }
        UpdateInterTime (ref isThrow01, ref addTime01, InterTime01);			//播放第一个炸弹的间隔

        if (null != plane)
        {
            Vector3 planePos = plane.transform.position;
            if (null != skipLvItem && 0 < nowLvIndex)
            {
                for (int i = 0; i < nowLvIndex; i++)
                {
                    if (i < skipLvItem.Length && null != skipLvItem[i] && !skipLvItem[i].isFlyedScore)
                    {
                        if (skipLvItem[i].transform.position.x < planePos.x)
                        {
                            skipLvItem[i].FlyObjects(this, flyLabel, flyTex);
                        }
                    }
                }
            }

            if (planePos.x < levelObj[nowLvIndex].transform.position.x)
            {
                ShowOneExplosition(explosionEffectBig, ref isThrow01, ref devationDis01, ref addTime01);
            }
            if (planePos.x > levelObj[nowLvIndex].transform.position.x && !isEndShake)  //震动结束回调
            {
                if (null != shakeFuc)
                {
                    shakeFuc.SetSmothEnd(5);
                }
                if (volumEnd)
                {
                    volumEnd.SetActive(true);
                }
                isEndShake = true;
            }
        }
    }

    /// <summary>
    /// Counts time only while disarmed, then arms and resets; a 0.15 s interval at 60 fps arms
    /// every 9 frames or so.
    /// </summary>
    private void UpdateInterTime(ref bool isThrow, ref float addTime, float interTime)
    {
        if (!isThrow)
        {
            addTime += Time.deltaTime;
            if (addTime >= interTime)
            {
                isThrow = true;
                addTime = 0;
            }
        }
    }

    /// <summary>
    /// Adds to the running score shown on the score bar; the crit step also uses it to apply the
    /// multiplier.
    /// </summary>
    public void AddScore(int addNum)
    {
        curScore += addNum;
        if (null != scoreBar)
        {
            scoreBar.SetScore(curScore);
        }
    }

    public void AddGold(int addNum)
    {
        curGold += addNum;
        if (null != goldMoneyLabel)
        {
            goldMoneyLabel.text = curGold.ToString();
        }
    }

    public void AddChlgMoney(int addNum)
    {
        curChlg += addNum;
        if (null != chlgMoneyLabel)
        {
            chlgMoneyLabel.text = curChlg.ToString();
        }
    }

    /// <summary>
    /// Clones the effect under levelParent, puts it at the plane's world X, then shifts it 120
    /// units left in local space with a random Y offset. It picks a random boom clip, destroys the
    /// clone after 1 s and disarms the timer, so the next explosion waits a full interval.
    /// </summary>
    private void ShowOneExplosition(GameObject explosion, ref bool isThrow, ref float devationDis, ref float addTime)
    {
        if (isThrow && null != explosion)
        {
            Vector3 planePos = plane.transform.position;
            GameObject clone = UnityEngine.Object.Instantiate(explosion);
            clone.transform.parent = levelParent;
            clone.SetActive(true);
            clone.transform.position = new Vector3(planePos.x, 0, 0);
            clone.transform.localPosition = new Vector3(clone.transform.localPosition.x - 120, plane.transform.localPosition.y + UnityEngine.Random.Range(-devationDis, devationDis), 0);
            clone.transform.localScale = Vector3.one;
            AudioSource aud = clone.GetComponent<AudioSource>();
            if (null != aud && null != boomAudio && 0 < boomAudio.Length)
            {
                // The integer overload of Random.Range excludes its upper bound, so the index
                // already stays below the array length.
                int index = UnityEngine.Random.Range(0, boomAudio.Length);
                if (index >= boomAudio.Length)
                {
                    index = boomAudio.Length - 1;
                }
                if (null != boomAudio[index])
                {
                    aud.clip = boomAudio[index];
                }
            }
            GameObject.DestroyObject(clone, 1f);        //销毁爆炸特效时间
            isThrow = false;
            addTime = 0;
        }
    }

    /// <summary>
    /// Clones the fly label beside the template at the given local position, sets its text and
    /// destroys it after 2 s.
    /// </summary>
    private void FlyLabel(Vector3 posi, string text)
    {
        if (null != flyLabel)
        {
            GameObject clone = UnityEngine.Object.Instantiate(flyLabel);
            clone.transform.parent = flyLabel.transform.parent;
            clone.transform.localScale = Vector3.one;
            clone.transform.localRotation = Quaternion.Euler(0, 0, 0);
            clone.transform.localPosition = posi;
            clone.SetActive(true);
            UILabel label = clone.GetComponentInChildren<UILabel>();
            if (null != label)
            {
                label.text = text;
            }
            GameObject.Destroy(clone, 2f);
        }
    }

    /// <summary>
    /// Every third level uses the big effect, because (lvIndex + 1) % 3 == 0; for example, lvIndex
    /// 5 gives 6 % 3 = 0. Other levels use the small effect, and the chosen effect is re-parented
    /// onto the level and centred.
    /// </summary>
    private void ShowChooseLv(int lvIndex)
    {
        if (0 > lvIndex)
        {
            return;
        }
        GameObject chosenEffect = chooseEffectSmall;
        if ((lvIndex + 1) % 3 == 0)
        {
            if (chooseEffectBig)
            {
                chooseEffectBig.SetActive(true);
                chosenEffect = chooseEffectBig;
            }
        }
        else if (chooseEffectSmall)
        {
            chooseEffectSmall.SetActive(true);
            chosenEffect = chooseEffectSmall;
        }
        if (null != chosenEffect && null != levelObj && levelObj.Length >= lvIndex + 1 && null != levelObj[lvIndex])
        {
            chosenEffect.transform.parent = levelObj[lvIndex].transform;
            chosenEffect.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Clears the HUD registration and the in-panel flag, so a destroyed panel is not reached
    /// through either.
    /// </summary>
    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ChlgSkipLvEffectPanel = null;
        }
        FChallengeManager.isInSkipLvPanel = false;
    }

    //卸载本界面，进游戏
    private void EnterGame()
    {
        base.CancelInvoke("EnterGame");
        if (null != FGameRoot.Instance && null != FGameRoot.Instance.levelMgr)
        {
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                FChallengeNewManager.Instance.DoEnterChallengeLevel(false);
            }
            else
            {
                FGameRoot.Instance.levelMgr.DoEnterGame(true);
            }
        }
        else
        {
            FFEStateManager.Instance.ExitState(null, null);
        }
        FChallengeManager.isInSkipLvPanel = false;
    }
}
