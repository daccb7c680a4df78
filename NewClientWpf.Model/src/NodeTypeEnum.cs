namespace NewClientWpf.Model
{
    /// <summary>
    /// Kinds of node in the alarm shield tree.
    /// </summary>
    public enum NodeTypeEnum
    {
        Group,
        Item
    }
}
