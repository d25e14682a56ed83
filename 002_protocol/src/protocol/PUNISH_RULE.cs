/*
 * Numbers the punishment rules from 0 to 15, covering chat, competition modes, friend and server
 * rankings, income, the whole role and activities.
 */
namespace protocol
{
    public enum PUNISH_RULE
    {
        PUNISH_RULE_BAN_CHAT = 0,       /// 禁言(世界聊天)：项为禁言, nValue为禁言的小时时间
        PUNISH_RULE_BAN_CHLG = 1,       /// 禁止竞技：禁止pve, 挑战系统
        PUNISH_RULE_BAN_PVP = 2,   /// 禁止竞技：禁止pvp
        PUNISH_RULE_BAN_PVE = 3,   /// 禁止竞技：禁止pve
        PUNISH_RULE_ZERO_INCOME = 4,    /// 零收益
        PUNISH_RULE_BAN_ROLE = 5,       /// 角色封停
        PUNISH_RULE_BAN_CHLG_FRI_RANK = 6,   /// 挑战系统好友排行榜
        PUNISH_RULE_BAN_PVP_FRI_RANK = 7,        //pvp好友排行榜封停
        PUNISH_RULE_BAN_MULTPVE_FRI_RANK = 8,   //multipve好友排行榜封停
        PUNISH_RULE_BAN_CHLG_SVR_RANK = 9,       /// 挑战系统服务器排行榜
        PUNISH_RULE_BAN_PVP_SVR_RANK = 10,        //pvp服务器排行榜封停
        PUNISH_RULE_BAN_MULTPVE_SVR_RANK = 11,   //multipve服务器排行榜封停
        PUNISH_RULE_BAN_ACT = 12,       /// 活动封停
        PUNISH_RULE_BAN_LM = 13,        /// lm封停
        PUNISH_RULE_BAN_BET_SOLO = 14,  //封停押注pvp
        PUNISH_RULE_BAN_CRUSADE = 15,       /// 禁止参与公会战
        /// <summary>
        /// Takes no explicit value, so it becomes 16, one past the last rule, and equals the rule
        /// count; it stays equal only while new rules are added before it.
        /// </summary>
        PUNISH_RULE_MAX,
    }
}
