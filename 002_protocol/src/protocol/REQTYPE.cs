namespace protocol
{
    public enum REQTYPE
    {
        REQ_EXIT_PVE_CLIENT = 1,
    }
}
