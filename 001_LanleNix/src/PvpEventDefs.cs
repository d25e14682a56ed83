/*
 * PVP, room and bomb-mode event keys as uint constants numbered 6000 through 6055 with no gaps,
 * one per declaration in the order written. The block lies between the guild keys at 5600 and the
 * team keys at 7000, leaving room below 7000 for new entries.
 */
using UnityEngine;

public class PvpEventDefs
{
    public const uint LeaveTeam_Success = 6000;

    public const uint LeaveTeam_Fail = 6001;

    public const uint CancleTeam_Match_Sucess = 6002;

    public const uint Cancle_Inivite_Sucess = 6003;

    //get online friend
    public const uint GETNEW_ONLINEFRIEND = 6004;            // 刷新每个平面里面好友因为上线的变化
    public const uint UPATE_FRIEND_STATE = 6005;              // 刷新好友面板里面的state,离线或者上线

    /// <summary>
    /// 6006 and 6007 are marked for testing but still occupy values inside the unbroken 6000 run.
    /// </summary>
    public const uint PVPMATCHPHASE_FINISH = 6006;      //for test

    public const uint RECEIVE_INVIITE_UPDATE = 6007;    //for test
    
    public const uint LOGIN_PVPSERVER_FAIL = 6008;      // 登陆pvpserver失败
    public const uint LEAVEMATCH_INJOIN = 6009;          // 玩家在匹配战斗中退出
    public const uint MATCH_RESULT_FAIL = 6010;         // 战斗结果失败
    public const uint SENDJOIN_MATCH_FAIL = 6011;
    public const uint INVITE_DATA_UPDATE = 6012;
    public const uint INVITE_CANCLE = 6013;          // 取消邀请
    public const uint OFFLINE_BARREL_DESTROY = 6014; // 爆炸桶数据更新
    public const uint HIDE_GUI_JOYSTICK = 6015;       // 隐藏右虚拟杆
    // 以下是房间的事件
    public const uint REFRESH_ROOMSEVERLIST = 6016;   //刷新多人房间的serlist
    public const uint REFRESH_ROOMLIST = 6017;         //刷新多人房间的roomlist (由服务器回调)
    public const uint CREATE_PVPROOM_SUCCESS = 6018;//创建房间成功
    public const uint ROOM_PLAYER_UPDATE = 6019;      // 玩家信息更新
    public const uint PVPSERVER_LOGIN_SUCCESS = 6020;  //登陆服务器成功，
    public const uint PVPROOM_ENTERROOM_SUCCESS = 6021; //进入房间
    public const uint PVPROOM_INFO_REFESH = 6022;     //房间信息更新
    public const uint PVPROOM_KICK_ROOMPLAYER = 6023; //踢出玩家
    public const uint PVPBATTLE_RECORD_UPDATE = 6024; //更新战斗记录
    //公会战的事件
    public const uint INVITE_GET_NEWONLINEGUILDMEMBER = 6025;    //得到上线的公会成员
    public const uint PVPROOM_LEAVEROOM = 6026;
    //改变密码成功
    public const uint PVPROOM_CHANGEPASSWORD_SUCCESS = 6027;    //改变密码成功!

    public const uint PVPROOM_SHOWROOMLIST_PASSWORDPOP = 6028;    //密码错误重新弹出密码框

    public const uint PVPROOM_LEAVE_PVPSVR = 6029;    //成功离开pvpserver

    public const uint PVPROOM_PVPSERVER_NULL = 6030;    //没有找到合适的pvpserver

    public const uint PVPROOM_ONLYONE_UNREADY = 6031;    //最后一个没有准备的人

    public const uint PVPROOM_MORETHANONE_UNREADY = 6032;    //还有其他人没有准备

    public const uint PVPROOM_GETRECOMMEND_SERVERID = 6033;    //得到推荐的pvpserverid

    public const uint PVPROOM_PVPCONNECT_DISCONNNECT = 6034;    //reconnect

    public const uint PVPROOM_PLAYERREADY = 6035;    // 刷新所有玩家为准备状态(玩家四人已过入房间)

    public const uint PVPROOM_PLAYERCHANAGE_WEAPON = 6036;  //改变武器

    public const uint PVPROOM_ROOMMASTER_CHANGE = 6037;  //改变房主

    public const uint ROOM_PLAYER_UPDATE_FORCE = 6038;   // 玩家信息强刷.(名誉等级, 武力等级,战斗力 军衔)

    public const uint FREEMOVE_PVP_SIM_JOIN = 6039;    // 自由模式人机对战中, 玩家加入游戏

    public const uint FREEMOVE_PVP_SIM_EXIT = 6040;    // 自由模式人机对战中, 玩家退出游戏

    public const uint PVPMAPINFO_GET = 6041;     // 地图出生点信息获取

	public const uint PVPOBSERVER_LOOK_CONTROLLER = 6042;     //观察者查看其他玩家, 玩家的操作受限

    public const uint PVP_PLAYER_REBORN = 6043;     //玩家PVP模式重生

    /// <summary>
    /// The bomb-area keys alternate enter and leave: 6044 and 6045 for the blast area, then 6046
    /// and 6047 for the clearing area.
    /// </summary>
    public const uint PVP_PLAYER_ENTERBOMBAREA = 6044;     //玩家进入爆破区域

    public const uint PVP_PLAYER_LEAVEBOMBAREA = 6045;     //玩家离开爆破区域

    public const uint PVP_PLAYER_ENTERCLEARBOMBAREA = 6046;     //玩家进入拆除区域

    public const uint PVP_PLAYER_LEAVECLEARBOMBAREA = 6047;     //玩家离开拆除区域

    public const uint PVP_PLAYER_CLEARBOMBSUCCESS = 6048;     //玩家拆除成功

    public const uint PVP_UNUSAL_DISCONNECT = 6049;     //pvp稍微异常的断线准备

    public const uint PVP_RESULT_NOTIFY = 6050;     //PVP结果通知

    public const uint PVP_PLAYER_BOMBEXPLODE = 6051;     //炸弹爆了

    /// <summary>
    /// BOMBCREATED and BOMBDISAPPEAR carry no note and sit between the general explosion key 6051
    /// and the team-specific explosion keys 6054 and 6055.
    /// </summary>
    public const uint PVP_PLAYER_BOMBCREATED = 6052;

    public const uint PVP_PLAYER_BOMBDISAPPEAR = 6053;

    public const uint PVP_MYTEAMBOMB_EXPLODE = 6054;     //我方炸弹爆了

    public const uint PVP_ENEMYTEAMBOMB_EXPLODE = 6055;     //地方炸弹爆了
}
