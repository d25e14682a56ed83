/// <summary>Kinds of a server directory node, as the node data selects its record (TDirChildType).</summary>
public static class NodeType
{
    public const ushort NODE_CATEGORY = 0;
    public const ushort NODE_LEAF = 1;
}
