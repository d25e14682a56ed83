/// <summary>
/// The storage item groups.
/// </summary>
public enum ITEM_INFO_TYPE
{
    IIT_COMMON = StorageModule.ITEM_TYPE_CONSUME,
}
