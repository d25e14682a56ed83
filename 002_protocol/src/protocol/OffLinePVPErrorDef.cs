/*
 * Lists offline PVP error codes, kept between 11001 and the bound 11050.
 */
namespace protocol
{
    public enum OffLinePVPErrorDef
    {
        OFFLINE_PVP_ENO_COMMON = 11001,
        OFFLINE_PVP_ENO_STOPSERVICE = 11002,

        MATCH_ENO_MAX_OFFLINE_PVP_ERROR = 11050, //最大值
    }
}
