/// <summary>
/// Implicit values 0..5 in declaration order.
/// </summary>
public enum EHaulBackEvent
{
    GetOlderDailyAward = 0, 
    GetOlderWelfareData,    
    RefreshFriendList,    //好友列表刷新
    GetSummonAward,         //领取召唤奖励成功
    SetSummonTime,
    EXE_UPDATE_FROM_SERVER
}
