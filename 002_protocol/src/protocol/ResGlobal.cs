namespace protocol
{
    public enum ResGlobal
    {
        GUILD_DILATATION_ITEMID = 1,
    }
}
