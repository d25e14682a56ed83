/// <summary>Buff types.</summary>
public enum BUFF_TYPE
{
    BUFF_TYPE_ARLMOR = 1,
}
