/// <summary>VIP table names the store reads.</summary>
public class FVipTable
{
    /// <summary>Consume items a VIP level grants; LansquenetSlot_3 opens the third mercenary slot.</summary>
    public enum eVipAttribute
    {
        LansquenetSlot_3 = 3004,
    }
}
