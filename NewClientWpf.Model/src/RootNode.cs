/*
 * Top group node. Its constructor sets IsChecked to false after DeviceGroupNode's constructor has
 * run.
 */
namespace NewClientWpf.Model
{
    /// <summary>
    /// 最上面的“所有车辆分组”
    /// </summary>
    public class RootNode : DeviceGroupNode
    {
        public RootNode()
        {
            this.IsChecked = false;
        }
    }
}
