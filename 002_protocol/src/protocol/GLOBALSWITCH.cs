/*
 * Global switch identifiers; only one, value 1, is defined here.
 */
namespace protocol
{
    public enum GLOBALSWITCH
    {
        GS_VOICE_OPEN = 1,
    }
}
