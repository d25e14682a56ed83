/*
 * Created-room player ready value; its only member, ready, is 1.
 */
namespace protocol
{
    public enum CREATEROOM_PLAYER_READY_T
    {
        CREATEROOM_PLAYER_READY = 1,
    }
}
