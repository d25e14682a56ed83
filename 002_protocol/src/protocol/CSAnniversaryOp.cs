namespace protocol
{
    public enum CSAnniversaryOp
    {
        ANNIVERSARYACT_C_GET_DESC1 = 1,
        ANNIVERSARYACT_C_GET_DESC2 = 2,
        ANNIVERSARYACT_C_GET_DESC3 = 3,
    }
}
