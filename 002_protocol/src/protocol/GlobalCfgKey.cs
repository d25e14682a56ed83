/*
 * Keys of global configuration entries, numbered 50101 and 50102 here.
 */
namespace protocol
{
    public enum GlobalCfgKey
    {
        GCK_LOGIN_WELCUST_SHARINT_QQPIC = 50101,
        GCK_LOGIN_WELCUST_SHARINT_WECHATPIC = 50102,
    }
}
