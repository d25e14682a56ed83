using IIPSMobile;
using UnityEngine;
using Apollo;
using System.Linq.Expressions;


/// <summary>
/// Values follow declared order, so insert new events only at the end to keep the numbers of those
/// already stored.
/// </summary>
public enum fkEventType
{
    None,                           //没有事件
    BeAimedStart,                   //自身被瞄准
    BeAimedEnd,                     //自身被瞄准结束
    BeShootedStart,                 //被射击
    BeShootedEnd,                   //被射击结束
    DangerProjectileComming,        //危险＋射击物接近自己

    PlayerMoveStart,                //玩家开始移动                      参数：移动速度
    PlayerMoveEnd,                  //玩家站立不动                      参数：0
    PlayerStand,                    //玩家直立射击                      参数：0
    PlayerCrouch,                   //玩家蹲下射击    	            参数: 0
    PlayerSwitchWeaponStart,        //玩家开始切换武器                  参数：武器ID
    PlayerSwitchWeaponEnd,          //玩家武器切换完成(需要特殊处理)     参数： 武器ID
    SelfSpawn,                      //自身产生                          参数：0
    SelfDied,                       //自身死亡                          参数：0
    SkillCDReady,                   //技能CD结束                        参数：技能ID


    //用于外部接口调用的event start
    MoveToNextBunker,               //移动到下一个掩体                  参数：掩体ID
    UseSkill,                       //使用技能                          参数：技能ID

    FindSpecialUnit,                //发现特殊单位                      参数：对象objects[0] 

    FindEnemy,                      //发现敌人（武器瞄准范围包括特殊单位 和敌人）      参数：对象objects[0]

    SelfIdle,                       //自身状态切换为Idle                           参数：0

    /// <summary>
    /// Takes two arguments, the minimum and the maximum threshold, in that order.
    /// </summary>
    SelfHealthPercentInRange,       //自身血量在一定范围                           参数：[0]:最小阀值  [1]:最大阀值
    TimeIntervalTrigger,            //随机时间 
    FirstReachLastAttackPointLevel, //第一次到达最后一个位置，决定要不要前冲
    OnFollowExplodeProjecticleSpawn,  //当跟随点爆炸型的武器发射后，尾随
}

//事件处理的方式
//  1.注册一次的事件
//  2.定时执行之行的事件handler (可配置执行的时间间隔，根据间隔时间触发，happen)
//
public enum fkCheckEventType
{
    WhenActionIdle,
    TimeInterval,
}

public enum fkEventArgType
{
    Int,
    Float,
    Vector2,
    Vector3,
    GameObject,
}

/// <summary>
/// Separate from fkEventType, so its numbers do not match and the two cannot be cast into each
/// other.
/// </summary>
public enum fkEventCreatorType
{
    fkEvent_None,
    fkEvent_MoveToNextBunker,
    fkEvent_UseSkill,
    fkEvent_FindSpecialUnit,
    fkEvent_SeekPlayerEnemy,
    fkEvent_SeekPlayerAndMercenaryEnemy,
    fkEvent_SelfIdle,
    fkEvent_SelfHealthPercentInRange,
    fkEvent_TimeIntervalTrigger,
}
