/*
 * Event payload classes, each a bag of public fields with no logic beyond assignment and
 * CameraMoveEvent's ToString. Most constructors copy their arguments straight into fields. The
 * level, unit, waypoint and attack events also stamp Time.time, so the recorded time is when the
 * payload was built, not when it is handled. Every field is public and mutable, so any holder can
 * change a payload after construction. Several classes leave some fields to their initializers,
 * and the two UI tip classes have no constructor at all, so their fields keep their defaults until
 * set directly.
 */
using UnityEngine;

public class CameraMoveEvent
{
    public float deltaPixelX;
    public float deltaPixelY;

    public CameraMoveEvent(float X, float Y)
    {
        deltaPixelX = X;
        deltaPixelY = Y;
    }

	public override string ToString()
	{
		// Joins both deltas with a tab between them. For example, deltas 3 and -2 give
		// "DeltaPixelX: 3", a tab, then "DeltaPixelY: -2". The floats are formatted with the
		// current culture.
		return "DeltaPixelX: " + this.deltaPixelX + "\tDeltaPixelY: " + this.deltaPixelY;
	}
}

public class TouchEndEvent
{
    public float DeltaX;                //抬手时的运动方向
    public float DeltaY;
    public float TouchStartTime;        //按下的时间
    public float TouchEndTime;          //抬手的时间
    /// <summary>
    /// Stores start and end times as given with no duration or ordering check, so an end time
    /// earlier than the start time is kept as is.
    /// </summary>
    public TouchEndEvent(float X, float Y, float startTime, float endTime)
    {
        DeltaX = X;
        DeltaY = Y;
        TouchStartTime = startTime;
        TouchEndTime = endTime;
    }
}

public class TouchLeftMostPosEvent
{
    public float x;
    public float y;
    public TouchLeftMostPosEvent(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}


//键盘按钮事件
public class KeyCodeEvent
{
    public KeyCode keyCode;
    public KeyCodeEvent(KeyCode keycode)
    { keyCode = keycode; }
}

//角色状态改变事件
//状态。枚举改变需添加
public class PlayerChangeStateEvent
{
    public FPlayerController.EPlayerState newState;
    public PlayerChangeStateEvent(FPlayerController.EPlayerState State)
    { newState = State; }
}

//瞄准状态事件
public class PlayerAimingEvent
{
    public bool isAiming;
    public float aimingTime;

    public PlayerAimingEvent(bool aiming, float aimingtime)
    {
        isAiming = aiming;
        aimingTime = aimingtime;
    }
}
//角色播放过场，考虑过要轮廓，换底图等等所以衍生出这个类别

public class PlayerCutscenesNormalEvent
{
    public CutscenesType cutType;                               //播放类型（过场播放与走动播放分开的原因）
    public FPawn targetPawn;                                    //播放目标（如果走的是Boss模型播放，播放的点肯定在Boss头上）

    public float blendInTime = 1;                               //进入过场的时间
    public float cutscenesDuration = 5;                         //过场时长
    public float cutscenesFov = 15;                             //过场视角
    public float blendOutTime = 1;                              //离开过场的时间
                                                                
    public bool isPlayTipSound;                                 //是否播放听觉提示音
    public AudioClip tipSound;                                  //播放提示音
    public float tipSoundDuration = 2;                          //播放时长
    public float backgroundSoundScale = 0.5f;                   //背景音大小改变的幅度
    public float tipSoundDelayTime = 1;                         //延迟播放

    public bool isDisplayTipText;                               //是否显示文字提示
    public string tipText;                                      
    public float tipTextDuiation = 1;                           //文字显示持续时间    

    public float gameEventTimeScale = 0.5f;                     //过场对游戏时间系数改变

    public bool isHideAvatar = true;                            //隐藏模型

    public float distanceScale = 0.5f;                          //过场摄像机与目标的距离系数

    public float minCutscenesEndFov = 45;                       //过场结束后视角偏移离玩家为该值时，停止插值

    public float minDistance = 3;                               //过场摄像机与目标点的最低距离

    public float maxFov = 80;                                   //过场视角插值最高距离

    public float fovModules = 0.7f;                             //过场fov趋势线的系数；

    public float bossFOV = 10;                                  //boss过场的

    public float disableDamageDelay = 0;                        //无伤持续时长

    public float cameraSpeed = 4;                               //摄像机移动速度

    /// <summary>
    /// Sets only the cut type and target. Every other field keeps its initializer (blendInTime 1,
    /// cutscenesDuration 5, cutscenesFov 15 and so on) until it is assigned after construction, for
    /// example through an object initializer.
    /// </summary>
    public PlayerCutscenesNormalEvent(CutscenesType cuttype,FPawn targetpawn)
    {
        cutType = cuttype;
        targetPawn = targetpawn;
    }
	
	/// <summary>
	/// Although declared after the constructor, this initializer still runs before the constructor
	/// body, as all field initializers do, so the flag starts false.
	/// </summary>
	public bool isBossIntroduce = false;						//是否是boss过场
}

//自主播放结束事件
public class PlayerGameEnd
{
    public bool gameResult;
    public FPlayerController player;


    /// <summary>
    /// Only the result is set; player stays null unless it is assigned afterwards.
    /// </summary>
    public PlayerGameEnd(bool result)
    {
        gameResult = result;
    }
}

//过场播放结束事件
public class PlayerCutscecesGameEnd
{
    public bool gameResult;
    public FPlayerController player;

    /// <summary>
    /// The true initializer is always replaced, because the constructor assigns the pauseGame
    /// argument, whose own default is also true.
    /// </summary>
    public bool pauseGame = true;

    public PlayerCutscecesGameEnd(bool result, FPlayerController playerController, bool pauseGame = true)
    {
        gameResult = result;
        player = playerController;
        // The this. prefix is needed because the parameter shares the field's name; without it the
        // parameter would be assigned to itself and the field would keep its initializer.
        this.pauseGame = pauseGame;
    }
}

//过场播放结束事件
public class PlayerCutscecesGameStart
{
    public FPlayerController player;

    public PlayerCutscecesGameStart(FPlayerController playerController)
    {
        player = playerController;
    }
}

public class PlayerShowUIEvent
{
    public bool showUI;
    public PlayerShowUIEvent(bool bShow)
    { showUI = bShow; }
}

public class LastTargetPositionEvent
{
    public FPawn targetPawn;

    public LastTargetPositionEvent(FPawn targetP)
    {
        targetPawn = targetP;
    }
}

public class LevelCutscecesEvent
{
    public FPawn targetPawn;
    public float gameTimeScale;

    public LevelCutscecesEvent(FPawn target, float timeScale)
    {
        targetPawn = target;
        gameTimeScale = timeScale;
    }
}

public class PawnHPLowEvent
{
    public FPawn targetPawn;

    public PawnHPLowEvent(FPawn target)
    {
        targetPawn = target;
    }
}

public class TaskCustomIDEvent
{
    public int customEventID;
    public TaskCustomIDEvent(int customevtID)
    {
        customEventID = customevtID;
    }
}

//开始杀时间
public class StartKillEvent
{
    public FPawn ownerPawn;
    public StartKillEvent(FPawn pawn)
    {
        ownerPawn = pawn;
    }
}

public class StartVoiceEvent
{
    public float volume;
    /// <summary>
    /// The only constructor always overwrites this with dur, so an instance holds 0.5f only when
    /// the caller passes 0.5f.
    /// </summary>
    public float blendDuration = 0.5f;//淡出音量时间，默认0.5s
    public StartVoiceEvent(float vol, float dur)
    {
        volume = vol;
        blendDuration = dur;
    }
}

public class StopVoiceEvent
{
    public float volume;
    /// <summary>
    /// Likewise overwritten by dur in the only constructor.
    /// </summary>
    public float blendDuration = 0.2f;//淡入音量时间，默认0.2s
    public StopVoiceEvent(float vol, float dur)
    {
        volume = vol;
        blendDuration = dur;
    }
}

public class InLevelEvent
{
    public int eventID;      //事件ID
    public GameObject sender;   //source object
    /// <summary>
    /// Replaced by Time.time in the constructor, so 0.2f never survives construction; the stored
    /// value is Unity's game time in seconds at that moment.
    /// </summary>
    public float timeStamp = 0.2f;     //以秒为单位的时间戳。     

    public ushort ownerUnitId;
    /// <summary>
    /// The sender and unitId are optional and default to null and 0, so new InLevelEvent(5) carries
    /// only an ID and a timestamp.
    /// </summary>
    public InLevelEvent(int eventID, GameObject sender = null, ushort unitId = 0)
    {
        this.eventID = eventID;
        this.sender = sender;
        this.ownerUnitId = unitId;
        this.timeStamp = Time.time;
    }
}

//LevelUnit死亡事件
public class UnitDiedEvent
{
    public UnitType identifier; //标识LevelUnit
    public GameObject sender;   //事件源
    public FPawn owner; //杀敌者      
    public float timeStamp;
    /// <summary>
    /// The killer is optional and stays null when omitted.
    /// </summary>
    public UnitDiedEvent(UnitType identifier, GameObject sender, FPawn owner = null)
    {
        this.identifier = identifier;
        this.sender = sender;
        this.owner = owner;
        this.timeStamp = Time.time;
    }
}

public class UnitSpawnEvent
{
    public UnitType identifier;
    public GameObject sender;   // 事件源
    public float timeStamp;
    public UnitSpawnEvent(UnitType identifier, GameObject sender)
    {
        this.identifier = identifier;
        this.sender = sender;
        this.timeStamp = Time.time;
    }
}

//LevelUnit到达航点事件
public class UnitArriveWayPointEvent
{
    public GameObject unitObj;      //到达的LevelUnit对象
    public GameObject wayPointObj;  //到达的航点对象
    public float timeStamp;
    /// <summary>
    /// Keeps both objects plus Time.time; neither object is checked, so either may be null.
    /// </summary>
    public UnitArriveWayPointEvent(GameObject unitObj, GameObject wayPointObj)
    {
        this.unitObj = unitObj;
        this.wayPointObj = wayPointObj;
        this.timeStamp = Time.time;
    }
}

public class LookTargetEvent
{
	public FPawn pawn;
	public LookTargetEvent(FPawn pawn)
	{
		this.pawn = pawn;
	}
}
public class StopFiringEvent
{
	public FPawn pawn;
	public bool bWantFire;
	public StopFiringEvent(FPawn pawn, bool wantFire)
	{
		this.pawn = pawn;
		this.bWantFire = wantFire;
	}
}

//通知据点节点开始寻找路径
public class FindPathEvent
{
	public FBunker bunker;
	public FindPathEvent(FBunker bunker)
	{
		this.bunker = bunker;
	}
}

public class AttackStartEvent
{
	public GameObject attacker;
	public GameObject victim;
	public float timestamp;
	public AttackStartEvent(GameObject attacker, GameObject victim)
	{
		this.attacker = attacker;
		this.victim = victim;
		this.timestamp = Time.time; 
	}
}
public class AttackStopEvent
{
	public GameObject attacker;
	public GameObject victim;
	public float timestamp;
	public AttackStopEvent(GameObject attacker, GameObject victim)
	{
		this.attacker = attacker;
		this.victim = victim;
		this.timestamp = Time.time;
	}
}

//设置倒计时UI的显隐
public class CountdownUIEvent
{
	public bool isShow;
	public CountdownUIEvent(bool isShow)
	{
		this.isShow = isShow;
	}
}

//设置倒计时小于10秒警告的事件
public class TimeLimitWarnningEvent
{
	/// <summary>
	/// Overwritten by the constructor argument, so the 0 initializer never remains.
	/// </summary>
	public float remainTime = 0;
	public TimeLimitWarnningEvent(float remainTime)
	{
		this.remainTime = remainTime;
	}
}

/// <summary>
/// Has no constructor. Instances start hidden, with progress 0, no owner, tag -1, the
/// HOLE_WEAPON_TYPE_NA mount and scale 1, and their fields are set directly.
/// </summary>
public class UISpecialTipEvent {
    public bool isShow = false;
    public float progressTime = 0;
    public FPawn owner = null;
    public int tag = -1;
    public HoldWeaponType mountPointType = HoldWeaponType.HOLE_WEAPON_TYPE_NA;
    public float scaleValue = 1;
}

/// <summary>
/// Also has no constructor. Instances start hidden, with no prefab or owner, ShowTimeCount -1, the
/// Body mount and scale 1.
/// </summary>
public class UISkillEffectEvent {
    public bool IsShow = false;
    public GameObject UIPrefab = null;
    public FPawn Owner = null;
    public float ShowTimeCount = -1.0f;
    public FParallelAttachment.AttachmentPosType MountPointType = FParallelAttachment.AttachmentPosType.Body;
    public float ScaleValue = 1;
}
