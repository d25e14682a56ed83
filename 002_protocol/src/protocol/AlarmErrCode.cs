/*
 * Alarm error codes, all negative and counting down from -130001.
 */
namespace protocol
{
    public enum AlarmErrCode : int
    {
        ALARM_HAVE_ACCEPTED = -130005,
        ALARM_NOT_EXISTS = -130004,
        ALARM_INVALID_PARAMETER = -130003,
        ALARM_INTERNAL_ERROR = -130002,
        ALARM_CONFIG_ERR = -130001
    }
    
}
