using System;
using System.Collections.Generic;




//节日活动开启 
/// <summary>
/// 节日活动item
/// </summary>
public class FFestivalItem
{
    public sbyte chFestivalId;  //节日ID。每个活动一样的
    public byte[] szFestivalName;//活动名称
    public byte[] szIconId;//活动Icon 外部 包含路径后续下发 大图
                          
    public byte[] szFestivalTitle1;//显示文字主标题 //少少文字（只有两句短语位置不够）
    public byte[] szFestivalTitle2; //显示文字副标题 // 少少文字（只有两句短语位置不够）

    public UInt32 iFestivalStartTime;  //节日活动开始时间
    public UInt32 iFestivalEndTime;  //节日活动结束时间

    public UInt32 iLeftTimeByGameDay; //以游戏日期为单位计算剩余时间游戏日:服务器下发时刚好到第二天12.00.00认为是第二天
    /// <summary>
    /// Only 1 and 0 are described: 1 means less than one game day remains.
    /// </summary>
    public byte bIsLastDay;// 是否最后1天|1表示剩余时间小于1个游戏日，0代表大于等于1游戏日

    //刷新当前时间
    //以此时间为起点，在接下来的时间里服务器每5分钟检测是否过了12点，如果过了12点则刷新界面
    //目前每次发的uLeftTimeByGameDay 会小于4分59秒
    public UInt32 iRefreshSerTime; //刷新时间

    //每天宝箱死亡时间
    public UInt32 ichestOnDeadTime;

    /// <summary>
    /// Text fields are fixed-size byte buffers: name 64, icon 256, each title 128.
    /// </summary>
    public FFestivalItem()
    {
        szFestivalName = new byte[64];
        szIconId = new byte[256];
        szFestivalTitle1 = new byte[128];
        szFestivalTitle2 = new byte[128];
    }
}
//侧边框索引item
public class FFestivalIndexItem
{
    	public Int32 iFActivityId;//活动 Id
	    public byte[] szFActivityName;//活动名称
	
	    public sbyte chFActivityType;//活动类型 
	    public sbyte chIdOfFestival;//所属活动，1 表示 国庆活动
    
    /// <summary>
    /// This id picks the local chapter structure and differs in meaning from the server section id.
    /// </summary>
    public Int32 iSectionId; //具体关卡信息，每个具体关卡都对应一个独有的大章结构 ==与服务器关卡  senctionId 意思不一样
    public Int32 iRoleLevel;//角色最小等级
	
    public byte[] szBackgroundMapId;//活动背景图资源
    public Int32 iCurrChlgTimes; //本次活动通关次数
    public Int32 iChlgMaxTimes;  //本次活动最大通关次数

    /// <summary>
    /// Name buffer is 64 bytes and background map id 256 bytes.
    /// </summary>
    public FFestivalIndexItem()
    {
        szFActivityName = new byte[64];
        szBackgroundMapId = new byte[256];
    }
}

//具体副本。副本详情
public class FFestivalDetailItem
{
    public FFestivalIndexItem festivalIndexItem;
    public FSection fSection;
    public Dictionary<int, FSubLevel> subLevelDescDic;  

    /// <summary>
    /// Only the sub-level dictionary is created here; festivalIndexItem and fSection start null.
    /// </summary>
    public FFestivalDetailItem()
    {
        subLevelDescDic = new Dictionary<int, FSubLevel>();
    }
}
