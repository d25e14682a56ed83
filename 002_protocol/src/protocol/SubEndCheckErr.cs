/*
 * Five end-check outcomes numbered 1 to 5; the last one is a player-not-found error.
 */
namespace protocol
{
    public enum SubEndCheckErr
    {
        SUB_CHECK_END_NONE_LIVE = 1,
        SUB_CHECK_END_JUST_WIN = 2,
        SUB_CHECK_END_TIMEOUT_OVER = 3,
        SUB_CHECK_END_BY_ADMIN = 4,
        SUB_CHECK_ERR_PLAYER_NOT_FOUND = 5,
    }
}
