/*
 * Names bomb operation codes; the only one, CS_BOMB_OP_FREE_MOVE, is 1.
 */
namespace protocol
{
    public enum CSPVPModeBombOpType
    {
        CS_BOMB_OP_FREE_MOVE = 1,
    }
}
