/// <summary>Kinds of a server directory node.</summary>
public static class NodeType
{
    public const ushort NODE_CATEGORY = 1;
    public const ushort NODE_LEAF = 2;
}
