/*
 * Holds a global item-ID constant, GUILD_DILATATION_ITEMID, set to 3184.
 */
namespace protocol
{
    public class ResGlobal
    {
        public const int GUILD_DILATATION_ITEMID = 3184;
    }
}
