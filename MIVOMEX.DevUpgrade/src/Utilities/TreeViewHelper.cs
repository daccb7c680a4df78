using MIVOMEX.DevUpgrade.Controls;
using System.Collections.Generic;
using System.Windows.Controls;

namespace MIVOMEX.DevUpgrade.Utilities
{
    public static class TreeViewHelper
    {
        /// <summary>
        /// Adds the node and then each ancestor in turn, from the node up to the root.
        /// </summary>
        public static void GetParentNode(TreeNodeViewModel group, List<TreeNodeViewModel> parentNodes)
        {
            while (group != null)
            {
                parentNodes.Add(group);
                group = group.ParentNode;
            }
        }

        /// <summary>
        /// Expands the ancestors and selects the node; the tree's item style binds IsExpanded and
        /// IsSelected, so the tree view follows.
        /// </summary>
        public static void SelectItem(this TreeView treeView, TreeNodeViewModel item, List<TreeNodeViewModel> parentNodes)
        {
            parentNodes.ForEach(p => p.IsExpanded = true);
            item.IsSelected = true;
        }
    }
}
