/*
 * Holds one node of a parameter tree: its name, id, numeric type, expanded and selected flags, and
 * its child nodes, which makes the tree recursive. Each setter passes a lambda naming the
 * property, the backing field and the new value to the base class's Set, so a bound view can track
 * every field.
 */
using System.Collections.ObjectModel;
using MIVOMEX.Framework.Model;

namespace MIVOMEX.ParamSet.Model;

public class ParamTreeNodeModel : ObservableBase
{
    public ParamTreeNodeModel()
    {
        // Creating the child list here lets callers add children to a new node without a null
        // check.
        _childNodes = new ObservableCollection<ParamTreeNodeModel>();
    }
    private ObservableCollection<ParamTreeNodeModel> _childNodes;
    /// <summary>
    /// 树结点内容
    /// </summary>
    public string NodeName
    {
        get => _nodeName;
        set => Set(() => NodeName, ref _nodeName, value);
    }
    private bool _isExpand;
    private bool _isSelected;
    private string _nodeId;
    private string _nodeName;
    private int _nodeType;

    /// <summary>
    /// 结点Id
    /// </summary>
    public string NodeId
    {
        get => _nodeId;
        set => Set(() => NodeId, ref _nodeId, value);
    }

    /// <summary>
    /// 结点类型
    /// </summary>
    public int NodeType
    {
        get => _nodeType;
        set => Set(() => NodeType, ref _nodeType, value);
    }

    /// <summary>
    /// 是否展开
    /// </summary>
    public bool IsExpand
    {
        get => _isExpand;
        set => Set(() => IsExpand, ref _isExpand, value);
    }

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set => Set(() => IsSelected, ref _isSelected, value);
    }

    /// <summary>
    /// 子结点
    /// </summary>
    public ObservableCollection<ParamTreeNodeModel> ChildNodes
    {
        get => _childNodes;
        // Setting this swaps the whole collection rather than editing it, and the new value is not
        // checked for null.
        set => Set(() => ChildNodes, ref _childNodes, value);
    }
}
