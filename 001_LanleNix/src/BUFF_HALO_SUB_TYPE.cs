/// <summary>Halo buff sub types.</summary>
public enum BUFF_HALO_SUB_TYPE
{
    BUFF_SUB_TYPE_HALO_BOT = 1,
}
