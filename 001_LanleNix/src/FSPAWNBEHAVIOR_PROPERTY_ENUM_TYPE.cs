/// <summary>
/// The value type of a spawn behaviour property handed to a spawned AI's behaviour tree.
/// </summary>
public enum FSPAWNBEHAVIOR_PROPERTY_ENUM_TYPE
{
    BOOL_ENUM_TYPE = 0,
    INT_ENUM_TYPE = 1,
    FLOAT_ENUM_TYPE = 2,
    GAMEOBJECT_ENUM_TYPE = 3,
}
