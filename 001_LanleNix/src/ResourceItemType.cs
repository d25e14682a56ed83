/// <summary>
/// Resource item kinds; HECHENG items are fragments.
/// </summary>
public enum ResourceItemType
{
    RESOURCE_ITEM_HECHENG = 1,
}
