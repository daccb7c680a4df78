/*
 * Chooses the tree-view template for each node by its runtime type and looks the template up by
 * key in the container's resources.
 */
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.TemplateSelector
{
    /// <summary>
    /// 设备树节点模板选择器
    /// </summary>
    public class DeviceNodeDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DeviceNode node = item as DeviceNode;
            // The checks run in this order. Items that are not a DeviceNode, and VehicleNode
            // items, get the device template. RootNode and ChannelNode each get their own
            // template, and any other DeviceNode falls through to the group template. A container
            // that is not a FrameworkElement yields null.
            if (node == null || node is VehicleNode)
            {
                return element?.FindResource("DeviceNodeTemplate") as HierarchicalDataTemplate;
            }
            if (node is RootNode)
            {
                return element?.FindResource("RootNodeTemplate") as HierarchicalDataTemplate;
            }
            if (node is ChannelNode)
            {
                return element?.FindResource("ChannelNodeTemplate") as HierarchicalDataTemplate;
            }
            return element?.FindResource("DeviceGroupNodeTemplate") as HierarchicalDataTemplate;
        }
    }
}
