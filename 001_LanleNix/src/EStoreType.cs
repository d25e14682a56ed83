/// <summary>
/// The store an armoury item is shown in.
/// </summary>
public enum EStoreType
{
    Pvp = 1,
}
