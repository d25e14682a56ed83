/// <summary>
/// Slots of a weapon avatar.
/// </summary>
public enum EWEAPONAVATAR_POS
{
    eWEAPONAVATAR_POS_GUN = 0,
}
