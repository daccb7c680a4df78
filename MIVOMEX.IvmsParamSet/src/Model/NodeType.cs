using MIVOMEX.ParamSet.ViewModel;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Node type the device selection checks when only channels may be picked.
    /// </summary>
    public enum NodeType
    {
        Channel = (int)DevTreeNodeType.Channel
    }
}
