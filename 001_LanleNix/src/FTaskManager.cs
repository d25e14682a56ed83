/*
 * Runs a level's objectives. It builds task objects from the level's task table, passes gameplay
 * events on to them, and after each event decides whether the level is won or lost. Game systems
 * call the static Notify methods, which look up the single manager through FGameRoot, raise the
 * matching event, and then call CheckIfLevelEnd. CheckIfLevelEnd checks the task list for a
 * completed fail condition before it checks for a completed win condition. Once a result is
 * chosen, gameEndChecked latches it, a notifier closure is stored, and TaskFail or TaskWin marks
 * the player controller and ends the game through FGameManager. Kill, streak and headshot counters
 * for scoring are kept here too, and ClearAndInitTasksWith resets events, lists and counters
 * before a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class FTaskManager : MonoBehaviour, FLevelGameEvents.GameEventSender
{
    //任务失败延迟显示
    [HideInInspector]
    public static float taskFailDelay = 0;
    /// <summary>
    /// Static switch shared by every manager: while it is false, CheckIfLevelEnd returns at once
    /// and no event can decide a result.
    /// </summary>
    public static bool enableCheckLevelEnd = true;

    [HideInInspector]
    public int curLevelID = 0;
    [HideInInspector]
    public bool gameEndChecked = false; //判断是否已经通关过或者失败了

    [HideInInspector]
    public float gameTime = 0;          //游戏时间(包括炸弹时间)
    [HideInInspector]
    public float gameFightTime = 0;     //战斗时间(不包括炸弹时间)
    [HideInInspector]
    public float gameStartTime;
    [HideInInspector]
    public bool gameStarted = false;

    [HideInInspector]
    public List<FTask> tasks = new List<FTask>();           //任务,实质上表现为胜利条件

    [HideInInspector]
    public List<FTask> commTasks = new List<FTask>();       //与胜利失败无关的一般任务

    /// <summary>
    /// Signature of the stored closures that raise the level-wide win or fail event.
    /// </summary>
    delegate void GameEventNotifier();

    /// <summary>
    /// Set by DoNotifyGameFail and run by TaskFail. When it is null, TaskFail ends the game without
    /// sending the fail event. ClearTasks and NotifyGameEnd clear it.
    /// </summary>
    GameEventNotifier notifyGameFail;
    /// <summary>
    /// Set by DoNotifyGameWin or ForceGameWin and run by TaskWin. ClearTasks and NotifyGameEnd
    /// clear it.
    /// </summary>
    GameEventNotifier notifyGameWin;

    #region 事件定义 Event
    /// <summary>
    /// Each handler added to these events is called by the static Notify method of the same name
    /// with its FTaskTarget. ClearTasks drops every handler at once.
    /// </summary>
    public event FTask.EventHandler onShootHeadOf;     //爆头
    public event FTask.EventHandler onHurtBy;          //被谁伤害
    public event FTask.EventHandler onKillOf;          //杀敌
    public event FTask.EventHandler onSwitchWeaponBy;  //切换武器
    public event FTask.EventHandler onUseSkillBy;      //使用技能
    public event FTask.EventHandler onHire;            //雇用
    public event FTask.EventHandler onLevelReady;      //关卡准备
    public event FTask.EventHandler onStarGame;        //游戏开始
    public event FTask.EventHandler onEndGame;         //游戏结束
    public event FTask.EventHandler onMultiKillOf;     //连杀
    public event FTask.EventHandler onBirthOf;         //出生
    public event FTask.EventHandler onBombExplosion;   //炸弹爆炸事件
    public event FTask.EventHandler onBossEscaped;     //BOSS逃走事件
    public event FTask.EventHandler onUpdate;          //关卡update事件
    public event FTask.EventHandler onPlayerReady;     //玩家准备
    public event FTask.EventHandler onPlayerFire;      //玩家开枪
    public event FTask.EventHandler onInLevelEvent;    //关卡动态事件
    public event FTask.EventHandler onGetGold;          //捡到金币
    #endregion

    /// <summary>
    /// 每帧运行
    /// </summary>
    void Update()
    {
        // Before NotifyGameStart the clock does not advance, and no per-frame event or end check
        // runs.
        if (!gameStarted)
            return;

        gameTime += Time.deltaTime;

        // This per-frame event and end check let tasks that depend on time complete without any
        // gameplay event.
        NotifyUpdate(null);
    }

    /// <summary>
    /// Creates a task of type T and gives it its config row through InitWith. Only after that does
    /// the task register itself through RegisterToManager.
    /// </summary>
    void AddTask<T>(tdrStruct.ResTaskDesc conf)
        where T : FTask, new()
    {
        FTask task = new T();
        task.InitWith(conf);
        task.RegisterToManager();
    }

    /// <summary>
    /// CheckIfLevelEnd calls this by name through Invoke, so renaming the method breaks delayed
    /// failure. It marks the controller as lost, runs the stored fail notifier if there is one, and
    /// then ends the game. The notifier still runs when no FGameManager exists.
    /// </summary>
    void TaskFail()
    {
        FPlayerController controller = FPlayerController.Instance;
        if (controller != null)
        {
            controller.bPlayerWin = false;
        }

        if (notifyGameFail != null)
        {
            notifyGameFail.Invoke();
        }

        FGameManager j = FGameManager.GetGameManager();
        if (j == null)
            return;
        j.EndGame(false);
    }

    /// <summary>
    /// Same order as TaskFail for a win. CheckIfLevelEnd and ForceGameWin call it directly, with no
    /// delay.
    /// </summary>
    void TaskWin()
    {
        FPlayerController controller = FPlayerController.Instance;
        if (controller != null)
        {
            controller.bPlayerWin = true;
        }

        if (notifyGameWin != null)
        {
            notifyGameWin.Invoke();
        }

        FGameManager j = FGameManager.GetGameManager();
        if (j == null)
            return;

        j.EndGame(true);
    }

    /// <summary>
    /// Declares a win without any completed task. Latching gameEndChecked first stops
    /// CheckIfLevelEnd from deciding a second result, and the win event carries an empty task list.
    /// This path skips the alive-pawn check and leaves gameFightTime as it is. It always returns
    /// true.
    /// </summary>
    public bool ForceGameWin()
    {

        gameEndChecked = true;

        // call GameWin
        notifyGameWin = delegate()
        {
            FGameEventTaskWin e = new FGameEventTaskWin();
            FLevelGameEvents.NotifyGameWin(this, e);
        };
        // call TaskWin
        this.TaskWin();

        taskFailDelay = 0;

        return true;
    }


    /// <summary>
    /// Returns the fight time used for scoring. If tasks holds a TaskTimeLimit, its taskTime
    /// replaces gameFightTime, and with several such tasks the last one in the list wins. Otherwise
    /// the result is the value stored when the result was decided, or 0 if none has been decided
    /// since game start.
    /// </summary>
    public float GetModifyFightTime()
    {
        int count = tasks.Count;
        for (int i = 0; i < count; ++i)
        {
            TaskTimeLimit timeLimit = tasks[i] as TaskTimeLimit;
            if (timeLimit != null)
            {
                gameFightTime = timeLimit.taskTime;
            }
        }
        return gameFightTime;
    }

    /// <summary>
    /// Stores a fail notifier that reports tasks[i] and records elapsed fight time. The closure
    /// captures the index, not the task, and reads tasks[i] only when TaskFail runs, which may be
    /// taskFailDelay seconds later.
    /// </summary>
    void DoNotifyGameFail(int i)
    {
        notifyGameFail = delegate()
        {
            FGameEventTaskFail e = new FGameEventTaskFail();
            e.lists.Add(tasks[i]);
            FLevelGameEvents.NotifyGameFail(this, e);
        };
        gameFightTime = Time.time - gameStartTime;
    }

    /// <summary>
    /// Win counterpart of DoNotifyGameFail: it stores a notifier that reads tasks[i] when TaskWin
    /// runs, and records elapsed fight time.
    /// </summary>
    void DoNotifyGameWin(int i)
    {
        notifyGameWin = delegate()
        {
            FGameEventTaskWin e = new FGameEventTaskWin();
            e.lists.Add(tasks[i]);
            FLevelGameEvents.NotifyGameWin(this, e);
        };
        gameFightTime = Time.time - gameStartTime;
    }

    /// <summary>
    /// 检测是否通关或者失败
    /// </summary>
    public void CheckIfLevelEnd()
    {
        // The global switch is checked first, then the latch, so once a result is decided later
        // events cannot change it.
        if (!enableCheckLevelEnd)
            return;

        if (gameEndChecked)
            return;

        // Without an FGameManager nothing is latched, and the next event runs the check again.
        FGameManager gm = FGameManager.GetGameManager();
        if (gm == null)
            return;

        int count = tasks.Count;

        // 判断失败条件
        // 处理顺序： escape > kill > self

        for (int i = 0; i < count; ++i)
        {
            // Fail conditions are scanned first. If a fail task and a win task complete on the
            // same event, the level fails, and the first completed fail task in list order is the
            // one reported.
            if (!tasks[i].AsFailCond)
                continue;
            if (!tasks[i].IsComplete)
                continue;

            gameEndChecked = true;
            DoNotifyGameFail(i);

            // TaskFail runs through Invoke after taskFailDelay seconds. Because gameEndChecked is
            // already set, checks made in between return at once.
            Invoke("TaskFail", taskFailDelay);
            taskFailDelay = 0;
            return;
        }

        // 判断胜利条件
        count = tasks.Count;

        for (int i = 0; i < count; ++i)
        {
            if (!tasks[i].AsWinCond)
                continue;
            if (!tasks[i].IsComplete)
                continue;

            // A completed win task counts only while the player's pawn exists and is alive.
            // Otherwise the loop moves on, and since every win task gets the same test, no win is
            // decided on this call and a later event tries again.
            if (FPlayerController.Instance != null &&
                FPlayerController.Instance.MyPawn != null &&
                !FPlayerController.Instance.MyPawn.isDead)
            {
                gameEndChecked = true;
                DoNotifyGameWin(i);

                // A win is delivered immediately; taskFailDelay is only cleared here.
                TaskWin();
                taskFailDelay = 0;
                return;
            }
        }
    }

    /// <summary>
    /// Reports whether any fail or win condition is complete right now, without latching, notifying
    /// or ending the game. It ignores enableCheckLevelEnd, gameEndChecked and the alive-pawn test,
    /// so it can return true when CheckIfLevelEnd would do nothing.
    /// </summary>
    public bool PreCheckIfLevelEnd()
    {
        FGameManager gm = FGameManager.GetGameManager();
        if (gm == null)
            return false;

        int count = tasks.Count;

        // 判断失败条件
        // 处理顺序： escape > kill > self

        for (int i = 0; i < count; ++i)
        {
            if (!tasks[i].AsFailCond)
                continue;
            if (!tasks[i].IsComplete)
                continue;

            return true;
        }

        // 判断胜利条件
        count = tasks.Count;

        for (int i = 0; i < count; ++i)
        {
            if (!tasks[i].AsWinCond)
                continue;
            if (!tasks[i].IsComplete)
                continue;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Logs the task count, then the debug info of win-condition tasks only. It always returns
    /// true.
    /// </summary>
    public bool PrintDebugInfo()
    {
        int count = tasks.Count;
        FFileLogger.Log("TaskCount:" + count);

        for (int i = 0; i < count; ++i)
        {
            if (!tasks[i].AsWinCond)
                continue;

            tasks[i].PrintDebugInfo();
        }

        return true;
    }

    /// <summary>
    /// Starts a level. It clears the global level events, resets the counters, removes old tasks
    /// and handlers, builds the new level's tasks, and then loads that level's score and money
    /// config into FTaskResult. When there is no manager, only the global events are cleared.
    /// </summary>
    public static void ClearAndInitTasksWith(int levelID)
    {
        FLevelGameEvents.ClearEvents();

        FTaskManager me = FTaskManager.Instance;
        if (me == null)
            return;

        // gameStarted and the timing fields are left alone here; NotifyGameStart resets them.
        me.totalMutiKillCount = 0;
        me.HitHeadNum = 0;
        me.MultiKillRounds.Clear();
        me.curMultiKill = 0;
        me.MaxMultiKill = 0;
        me.StageMaxMultiKill = 0;
        me.PlayerKillCount = 0;
        me.TotalKillCount = 0;
        me.ClearTasks();
        me.InitTasksWith(levelID);

        FTaskResult.Init(levelID);
    }

    /// <summary>
    /// Creates one task per config row, chosen by the row's iType code from 1 to 29; rows with any
    /// other code are skipped. If the table, the config or its rows are missing, it returns before
    /// adding anything, and curLevelID keeps its previous value.
    /// </summary>
    public void InitTasksWith(int levelID)
    {
        // These two assignments come before the early returns, so they hold even when no task is
        // built.
        FGlobalMiscData.UseTaskAsWinCond = true;
        gameEndChecked = false;
        FTableMgr table = FTableMgr.Instance;
        if (table == null)
            return;

        tdrStruct.ResSubLevelTaskDesc taskConfig = table.GetTaskConf(levelID);

        if (taskConfig == null)
        {
            return;
        }

        int len = taskConfig.astTasks.Length;

        if (len <= 0)
        {
            return;
        }

        tdrStruct.ResTaskDesc t = null;
        for (int i = 0; i < len; ++i)
        {
            t = taskConfig.astTasks[i];
            switch (t.iType)
            {
                case 1:
                    AddTask<TaskKillAllEnemy>(t);
                    break;
                case 2:
                    AddTask<TaskTimeLimit>(t);
                    break;
                case 3:
                    AddTask<TaskBloodLimit>(t);
                    break;
                case 4:
                    AddTask<TaskMultiKill>(t);
                    break;
                case 5:
                    AddTask<TaskHeadShoot>(t);
                    break;
                case 6:
                    AddTask<TaskUseWeapon>(t);
                    break;
                case 7:
                    AddTask<TaskUseGrenade>(t);
                    break;
                case 8:
                    AddTask<TaskUseHeal>(t);
                    break;
                case 9:
                    AddTask<TaskUseRocket>(t);
                    break;
                case 10:
                    AddTask<TaskUsePlane>(t);
                    break;
                case 11:
                    AddTask<TaskUseFocusAtk>(t);
                    break;
                case 12:
                    AddTask<TaskUseBomb>(t);
                    break;
                case 13:
                    AddTask<TaskKillTarget>(t);
                    break;
                case 14:
                    AddTask<TaskSaveHostage>(t);
                    break;
                case 15:
                    AddTask<TaskHireFriend>(t);
                    break;
                case 16:
                    AddTask<TaskFightAlone>(t);
                    break;
                case 17:
                    AddTask<TaskBarrelExplosion>(t);
                    break;
                case 18:
                    AddTask<TaskVehicleExplosion>(t);
                    break;
                case 19:
                    AddTask<TaskBombExplosion>(t);
                    break;
                case 20:
                    AddTask<TaskPlayerDead>(t);
                    break;
                case 21:
                    AddTask<TaskGameTimeReached>(t);
                    break;
                case 22:
                    AddTask<TaskBossEscaped>(t);
                    break;
                case 23:
                    AddTask<TaskBloodRatioLimit>(t);
                    break;
                case 24:
                    AddTask<TaskJustUseWeapon>(t);
                    break;
                case 25:
                    AddTask<TaskTimeLimitWarnning>(t);
                    break;
                case 26:
                    AddTask<TaskEscapeUnit>(t);
                    break;
                case 27:
                    AddTask<TaskEscapeUnitBoss>(t);
                    break;
                case 28:
                    AddTask<TaskTimeReachByEvent>(t);
                    break;
                case 29:
                    AddTask<TaskGoldLimit>(t);
                    break;
            }
        }
        //通用任务
        AddTask<TaskKillCount>(null);
        curLevelID = levelID;
    }

    /// <summary>
    /// 清空删除所有当前任务
    /// </summary>
    public void ClearTasks()
    {
        onShootHeadOf = null;
        onHurtBy = null;
        onKillOf = null;
        onSwitchWeaponBy = null;
        onUseSkillBy = null;
        onHire = null;
        onLevelReady = null;
        onStarGame = null;
        onEndGame = null;
        onMultiKillOf = null;
        onBirthOf = null;
        onBombExplosion = null;
        onBossEscaped = null;
        onUpdate = null;
        onPlayerReady = null;
        onPlayerFire = null;
        onInLevelEvent = null;
        onGetGold = null;

        notifyGameWin = null;
        notifyGameFail = null;

        tasks.Clear();
        commTasks.Clear();
        gameEndChecked = false;

        curLevelID = 0;
    }

    /// <summary>
    /// The manager comes from FGameRoot rather than from a scene search. The static methods here
    /// return early when it is null.
    /// </summary>
    public static FTaskManager Instance
    {
        get
        {
            return FGameRoot.Instance.taskManager;
        }
    }

    public void InstanceInit()
    {

    }

    /// <summary>
    /// Lists the valid tasks that are not fail conditions. It returns an empty list, never null,
    /// when there is no manager.
    /// </summary>
    public static List<FTask> CurLevelTasks()
    {
        List<FTask> curLevelTasks = new List<FTask>();

        FTaskManager Instance = FTaskManager.Instance;
        if (Instance == null)
        {
            return curLevelTasks;
        }

        int size = Instance.tasks.Count;

        for (int i = 0; i < size; ++i)
        {
            if (!Instance.tasks[i].IsValid)
                continue;
            if (!Instance.tasks[i].AsFailCond)
                curLevelTasks.Add(Instance.tasks[i]);
        }

        return curLevelTasks;
    }

    /// <summary>
    /// Ends the level at once without going through CheckIfLevelEnd. gameEndChecked is not set, and
    /// whatever notifier is stored, including null, is used as it is.
    /// </summary>
    public static void DoTaskFail()
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        tm.TaskFail();
    }

    /// <summary>
    /// Win counterpart of DoTaskFail; it has the same bypass of CheckIfLevelEnd and the latch.
    /// </summary>
    public static void DoTaskWin()
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        tm.TaskWin();
    }

    //爆头
    public static void NotifyShootHeadOf(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onShootHeadOf != null)
            tm.onShootHeadOf(t);

        tm.CheckIfLevelEnd();
    }

    //被伤害
    public static void NotifyHurtBy(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onHurtBy != null)
            tm.onHurtBy(t);

        tm.CheckIfLevelEnd();
    }

    //杀死
    public static void NotifyKillOf(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onKillOf != null)
            tm.onKillOf(t);

        tm.CheckIfLevelEnd();
    }

    //切换武器
    public static void NotifySwitchWeaponBy(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onSwitchWeaponBy != null)
            tm.onSwitchWeaponBy(t);

        tm.CheckIfLevelEnd();
    }

    //使用技能
    public static void NotifyUseSkillBy(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onUseSkillBy != null)
            tm.onUseSkillBy(t);

        tm.CheckIfLevelEnd();
    }

    //雇佣
    public static void NotifyHire(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onHire != null)
            tm.onHire(t);

        tm.CheckIfLevelEnd();
    }

    //关卡准备
    public static void NotifyLevelReady(FTaskTarget t = null)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onLevelReady != null)
            tm.onLevelReady(t);

        tm.CheckIfLevelEnd();
    }

    //关卡开始
    public static void NotifyGameStart(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        // The latch and all timing are reset before onStarGame is raised, so handlers see a fresh
        // clock and an undecided level.
        tm.gameEndChecked = false;
        tm.gameStarted = true;
        tm.gameTime = 0;
        tm.gameStartTime = Time.time;
        tm.gameFightTime = 0;
        FGlobalMiscData.Instance.OnGameLogicStart();
        if (tm.onStarGame != null)
            tm.onStarGame(t);

        tm.CheckIfLevelEnd();
    }

    //关卡结束
    public static void NotifyGameEnd(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm != null)
        {
            tm.gameStarted = false;

            if (tm.onEndGame != null)
            {
                tm.onEndGame(t);
            }

            tm.notifyGameWin = null;
            tm.notifyGameFail = null;
        }

        FLevelGameEvents.NotifyGameEnd(tm, null);
    }

    //连续杀死多个
    public static void NotifyMultiKillOf(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onMultiKillOf != null)
            tm.onMultiKillOf(t);

        tm.CheckIfLevelEnd();
    }

    //角色出生
    public static void NotifyBirthOf(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onBirthOf != null)
            tm.onBirthOf(t);

        tm.CheckIfLevelEnd();
    }

    //炸弹爆炸
    public static void NotifyBombExplosion(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onBombExplosion != null)
            tm.onBombExplosion(t);

        tm.CheckIfLevelEnd();
    }

    //BOSS逃走
    public static void NotifyBossEscaped(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onBossEscaped != null)
            tm.onBossEscaped(t);

        tm.CheckIfLevelEnd();
    }

    //Update事件
    public void NotifyUpdate(FTaskTarget t)
    {
        if (onUpdate != null)
            onUpdate(t);

        CheckIfLevelEnd();
    }

    //玩家准备
    public static void NotifyPlayerReady(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onPlayerReady != null)
            tm.onPlayerReady(t);

        tm.CheckIfLevelEnd();
    }


    //玩家开枪
    public static void NotifyPlayerFire(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onPlayerFire != null)
            tm.onPlayerFire(t);

        tm.CheckIfLevelEnd();
    }

    //关卡动态事件
    public static void NotifyLevelEvent(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onInLevelEvent != null)
            tm.onInLevelEvent(t);

        tm.CheckIfLevelEnd();
    }

    //获得金币
    public static void NotifyGetGold(FTaskTarget t)
    {
        FTaskManager tm = FTaskManager.Instance;
        if (tm == null)
            return;

        if (tm.onGetGold != null)
            tm.onGetGold(t);

        tm.CheckIfLevelEnd();
    }


    //临时武器给予
    public static void GiveTaskWeapon(FWeaponProp weaponProp)
    {
        StorageModule store = StorageModule.Instance;
        if (store == null)
            return;

        store.onWeaponAdded -= GiveTaskWeapon;

        if (weaponProp == null)
            return;

        store.EquipWeapon(weaponProp.gID, false);
    }



    //杀敌计数

    int playerKillCount = 0;

    public int PlayerKillCount
    {
        get
        {
            return playerKillCount;
        }
        set
        {
            playerKillCount = value;
        }
    }

    int totalKillCount = 0;

    public int TotalKillCount
    {
        get
        {
            return totalKillCount;
        }
        set
        {
            totalKillCount = value;
        }
    }

    /// <summary>
    /// Rescue targets are ignored. Any other target whose obj is an FPawn adds 1 to totalKillCount.
    /// It also adds 1 to playerKillCount, but only when the killer is an FPlayerPawn whose
    /// controller is an FPlayerController.
    /// </summary>
    public void OnKillCount(FTaskTarget t)
    {
        if (t is FTaskTargetRescued)
        {
            return;
        }

        FPawn p = t.obj as FPawn;
        if (p != null && p.Killer is FPlayerPawn && p.Killer.controller is FPlayerController)
        {
            playerKillCount += 1;
        }

        if (p != null)
        {
            totalKillCount += 1;
        }
    }

    //连杀计数
    List<int> multiKillRounds = new List<int>();

    public List<int> MultiKillRounds
    {
        get
        {
            return multiKillRounds;
        }
    }

    int maxMultiKill = 0;

    public int MaxMultiKill
    {
        get
        {
            return maxMultiKill;
        }
        set
        {
            maxMultiKill = value;
        }
    }

    int stageMaxMultiKill = 0;

    public int StageMaxMultiKill
    {
        get
        {
            return stageMaxMultiKill;
        }
        set
        {
            stageMaxMultiKill = value;
        }
    }

    /// <summary>
    /// Clears only the stage maximum; MaxMultiKill keeps its value.
    /// </summary>
    public void ClearStageMaxMultiKill()
    {
        stageMaxMultiKill = 0;
    }

    int totalMutiKillCount = 0;

    public int TotalMutiKillCount
    {
        get
        {
            return totalMutiKillCount;
        }
    }

    int curMultiKill = 0;

    // 只计数连杀3次及以上
    public void OnMultiKillOf(FTaskTarget t)
    {
        if (t == null)
            return;

        if (!(t.obj is FPawn))
            return;

        FPawn p = t.obj as FPawn;
        if (p.IsHummanControlled())
            return;

        FTaskTargetMultiKill t1 = t as FTaskTargetMultiKill;
        if (t1 == null)
            return;

        // The old streak is closed before the new level is read so that its length is kept.
        if (t1.startNewMultiKill && curMultiKill > 0)
        {
            multiKillRounds.Add(curMultiKill);
            curMultiKill = 0;
        }

        if (t1.multiKillLevel >= 3)
        {
            ++totalMutiKillCount;
        }

        curMultiKill = t1.multiKillLevel;
        if (curMultiKill > maxMultiKill)
        {
            maxMultiKill = curMultiKill;
        }
        if (curMultiKill > stageMaxMultiKill)
        {
            stageMaxMultiKill = curMultiKill;
        }
    }

    /// <summary>
    /// Counts finished streaks only.
    /// </summary>
    public int GetMultiKillNum()
    {
        return multiKillRounds.Count;
    }

    //爆头计数
    int hitHeadNum = 0;

    /// <summary>
    /// Counts headshots on pawns that are not human-controlled. ClearAndInitTasksWith resets the
    /// count through HitHeadNum, and FTaskResult multiplies it for headshot score and money.
    /// </summary>
    public void OnHitHeadOf(FTaskTarget t)
    {
        if (t == null)
            return;

        if (!(t.obj is FPawn))
            return;

        FPawn p = t.obj as FPawn;
        if (p.IsHummanControlled())
            return;

        ++hitHeadNum;
    }

    public int HitHeadNum
    {
        get
        {
            return hitHeadNum;
        }
        set
        {
            hitHeadNum = value;
        }
    }
}
