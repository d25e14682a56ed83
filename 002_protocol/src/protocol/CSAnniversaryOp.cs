/*
 * Holds three integer constants, valued 1 to 3, for anniversary actions.
 */
namespace protocol
{
    public class CSAnniversaryOp
    {
        public const int ANNIVERSARYACT_C_GET_DESC1 = 1;
        public const int ANNIVERSARYACT_C_GET_DESC2 = 2;
        public const int ANNIVERSARYACT_C_GET_DESC3 = 3;
    }
}
