/*
 * Finds and selects the TreeViewItem that shows a given data item in a virtualizing WPF tree,
 * creating containers along the way. GetParentNode collects a node and its ancestors;
 * GetTreeViewItem walks down from the tree, expanding each container and generating its child
 * containers, and treats parentNodes as the group and root nodes still to pass through, removing
 * each one as it is reached. SelectItem starts the walk and, on success, brings the item into view
 * and selects it on the UI thread. The caller's parentNodes list is changed by the walk.
 */
using MIVOMEX.Entity.Device;
using MIVOMEX.Framework.Control;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace MIVOMEX.ParamSet.Utilities
{
    public static class TreeViewHelper
    {
        /// <summary>
        /// Adds the node first and then each ancestor up to the one whose ParentNode is null; for a
        /// group G2 inside G1 inside root R, passing G2 yields G2, G1, R.
        /// </summary>
        public static void GetParentNode(TreeNodeViewModel group, List<TreeNodeViewModel> parentNodes)
        {
            if (group == null)
            {
                return;
            }

            parentNodes.Add(group);
            GetParentNode(group.ParentNode, parentNodes);
        }

        public static void SelectItem(this TreeView treeView, object item, List<TreeNodeViewModel> parentNodes)
        {
            var tvItem = GetTreeViewItem(treeView, item, parentNodes);

            if (tvItem != null)
            {
                // The container was already selected during the walk; this scrolls it into view
                // and sets the selection again through the UI dispatcher.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    tvItem.BringIntoView();
                    tvItem.IsSelected = true;
                });
            }
        }

        /// <summary>
        /// 递归查找TreeViewItem
        /// </summary>
        /// <param name="container"></param>
        /// <param name="item"></param>
        /// <param name="parentNodes"></param>
        /// <returns></returns>
        public static TreeViewItem GetTreeViewItem(ItemsControl container, object item,  List<TreeNodeViewModel> parentNodes)
        {
            //动态生成树节点方法
            if (container != null)
            {
                if (container.DataContext is TreeNodeViewModel treeItem)
                {
                    // A node with NodeType 4 ends the search in its branch.
                    if (treeItem.NodeType == 4)
                    {
                        return null;
                    }

                    if (treeItem.NodeType == (int)NODETYPE.NODE_GROUP ||
                        treeItem.NodeType == (int)NODETYPE.NODE_ROOTDIR)
                    {
                        // A group or root that is not among the pending ancestors lies off the
                        // path, so its whole branch is skipped.
                        if (!parentNodes.Exists(p => p.NodeId == treeItem.NodeId))
                        {
                            return null;
                        }


                        //必须满足树节点的类型是2或者1且所有的父级目录全部已获取并找到，并且该树节点的父级目录包括它自身的NodeId属性在ParentNodes集合中必须存在
                        parentNodes.RemoveAll(g => g.NodeId == treeItem.NodeId);
                    }

                    // Found: the target is focused and selected here, and the same container is
                    // passed back up through every level of the recursion.
                    if (container.DataContext == item)
                    {
                        container.Focus();
                        ((TreeViewItem)container).IsSelected = true;

                        return container as TreeViewItem;
                    }

                    // A vehicle node that is not the target is never descended into.
                    if (treeItem.NodeType == (int)NODETYPE.NODE_VEHICLE)
                    {
                        return null;
                    }
                }

                if (container is TreeViewItem containerItem)
                {
                    // Expanding the container lets its child containers be generated; a branch
                    // that turns out not to hold the target is collapsed again by the caller's
                    // loop.
                    if (!containerItem.IsExpanded)
                    {
                        container.SetValue(TreeViewItem.IsExpandedProperty, true);
                    }
                }

                //子节点加载
                if (container.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    //无容器，应用模板
                    container.ApplyTemplate();
                }

                //子节点数据
                //在模板中查找具有指定名称的对象。
                var itemsHost = (ItemsPresenter)container.Template.FindName("ItemsHost", container);

                // The named ItemsHost part is used when the template has one; otherwise the visual
                // tree is searched, and if that finds nothing a layout pass is forced and the
                // search repeated.
                if (itemsHost != null)
                {
                    itemsHost.ApplyTemplate();
                }
                else
                {
                    itemsHost = FindVisualChild<ItemsPresenter>(container);

                    if (itemsHost == null)
                    {
                        container.UpdateLayout();

                        itemsHost = FindVisualChild<ItemsPresenter>(container);
                    }
                }

                // The items presenter's first visual child is taken as the panel; only when it is
                // a MyVirtualizingStackPanel is its BringIntoView(i) called before each child
                // container is fetched.
                var itemsPanel = VisualTreeHelper.GetChild(itemsHost, 0) as MyVirtualizingStackPanel;


                for (int i = 0, count = container.Items.Count; i < count; i++)
                {
                    // While ancestors remain unmatched, any vehicle child ends the search in this
                    // container.
                    if (parentNodes.Any() && container.Items[i] is TreeNodeViewModel vm)
                    {
                        if (vm != null && vm.NodeType == (int)NODETYPE.NODE_VEHICLE)
                        {
                            return null;
                        }
                    }

                    // Once every pending ancestor has been removed, only the child equal to the
                    // target is descended into; while some remain, every child is tried in order.
                    if (parentNodes.Any() || container.Items[i] == item)//如果某个树节点名称和要获取的树节点名称相同并且层级目录树集合中存在该树节点，将不会有进入该逻辑里的资格
                    {
                        TreeViewItem childContainer;
                        if (itemsPanel != null)
                        {
                            itemsPanel.BringIntoView(i);
                            childContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                        }
                        else
                        {
                            // Without that panel the generator is asked directly, and a child
                            // whose container has not been generated comes back null and is
                            // skipped.
                            childContainer = (TreeViewItem)container.ItemContainerGenerator.ContainerFromIndex(i);
                            childContainer?.BringIntoView();
                        }

                        if (childContainer != null)
                        {
                            var tvi = GetTreeViewItem(childContainer, item, parentNodes);
                            if (tvi != null)
                            {
                                return tvi;
                            }

                            // The branch did not contain the target, so it is collapsed again
                            // before the next sibling is tried.
                            childContainer.IsExpanded = false;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first: each child is checked, then its whole subtree, before the next sibling;
        /// returns the first match or null.
        /// </summary>
        static T FindVisualChild<T>(Visual visual) where T : Visual
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                var child = (Visual)VisualTreeHelper.GetChild(visual, i);

                if (child != null)
                {
                    var correctlyTyped = child as T;

                    if (correctlyTyped != null)
                    {
                        return correctlyTyped;
                    }

                    var descendent = FindVisualChild<T>(child);

                    if (descendent != null)
                    {
                        return descendent;
                    }
                }
            }

            return null;
        }
    }
}
