namespace MIVOMEX.Framework.CommonStructs
{
    /// <summary>
    /// Device tree node kinds, compared with a node's int NodeType.
    /// </summary>
    public static class TreeNodeType
    {
        public const int Channel = 4;
    }
}
