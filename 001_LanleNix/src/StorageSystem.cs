/// <summary>Names of the storage system.</summary>
public class StorageSystem
{
    /// <summary>Prop kinds of the item table (its iType).</summary>
    public enum PropsType
    {
        Props_Skill = 1,
        Props_Avatar = 2,
    }
}
