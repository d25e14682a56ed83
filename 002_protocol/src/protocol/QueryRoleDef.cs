/*
 * Holds error codes for two role queries, creation time and total login days, in parallel blocks
 * 100 apart, so -93101 and -93201 both mean the role does not exist.
 */
namespace protocol
{
    public enum QueryRoleCreateTimeErrCode
    {
        QUERYROLECREATETIME_DB_ERROR = -93100,
        QUERYROLECREATETIME_ROLE_NOT_EXISTS = -93101,
        QUERYROLECREATETIME_SERVER_BUSY = -93102,
        QUERYROLECREATETIME_INTERNAL_ERROR = -93103,
    }

    public enum QueryTotalLoginDaysErrCode
    {
        QUERYTOTALLOGINDAYS_DB_ERROR = -93200,
        QUERYTOTALLOGINDAYS_ROLE_NOT_EXISTS = -93201,
        QUERYTOTALLOGINDAYS_SERVER_BUSY = -93202,
        QUERYTOTALLOGINDAYS_INTERNAL_ERROR = -93203,
    }
}
