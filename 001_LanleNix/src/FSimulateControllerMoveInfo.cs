/*
 * Three plain data holders with public fields and no behaviour: the state of a simulated
 * controller moving between bunker ids, the position and route indexes saved when that movement is
 * paused, and a skill to simulate on a target, marked as coming from the server or not.
 */
using UnityEngine;
public class FSimulateControllerMoveInfo
{
    public float preRotatetime;         //还需要旋转的时间
    public uint preRotatemstime;
    public float postRotatetime;        //已经消耗的旋转时间
    public Vector3 preMovePostion;      //开始移动之前的坐标
    public uint moveStartTime;          //开始移动的时间
    public int srcBunkerId;             //开始阵眼id
    public int dstBunkerId;             //终点阵眼id
    public uint moveTime;               //需要的移动时间
    public int LeftPostiveIndex;            //上次行进方向顺时针方向90度的方向索引
}
public class FSimulateControllerPauseMoveInfo
{
    public Vector3 pos;                 //挂起消息时候的坐标
    public int srcBunkerId;             //开始阵眼id
    public int destBunkerId;            //当前要去目标阵眼
    public int nowRouteIndex;           //当前阵眼索引
    public int nowNextRouteIndex;       //准备去的下个阵眼索引
}
public class FSimulateBuffMoveSkillInfo
{
    public int skillId;                 //需要模拟的技能ID
    public GameObject target;           //目标
    public Vector3 pos;                 //方向
    public bool isserver;               //是否来自服务器的技能添加
    public uint serverTime;             //缺失数据时间
}
