/*
 * Gives the error codes and operation kinds for the OlderTask feature; codes start at -84101,
 * operations at 1.
 */
namespace protocol
{
    public enum OlderTaskErrCode
    {
        OLDER_TASK_OP_ERROR = -84101,
        OLDER_TASK_OP_OPEN = -84102,
        OLDER_TASK_REWARD_HAVE_GET = -84103,
    }

    public enum OlderTaskOpType
    {
        OLDERTASK_ALL = 1,
        OLDERTASK_UP = 2,
        OLDERTASK_GETAWARD = 3,
    }
}
