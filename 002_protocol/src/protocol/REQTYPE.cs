/*
 * Request-type codes as sbyte constants; REQ_EXIT_PVE_CLIENT is 1.
 */
namespace protocol
{
    public class REQTYPE
    {
        public const sbyte REQ_EXIT_PVE_CLIENT = 1;
    }
}
