namespace tdrStruct
{
    public enum ResType
    {
        RES_TYPE_GOLD = (int)protocol.RES_DEFINE.RES_GOLD,
        RES_TYPE_CRYSTAL = (int)protocol.RES_DEFINE.RES_GEM,
    }
}
