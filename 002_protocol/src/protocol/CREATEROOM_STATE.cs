/*
 * Created-room state codes; the only state, ready, is 1.
 */
namespace protocol
{
    public enum CREATEROOM_STATE
    {
        CREATEROOM_STATE_READY = 1,
    }
}
