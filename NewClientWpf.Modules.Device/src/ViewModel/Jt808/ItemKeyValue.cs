using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808 {
    /// <summary>
    /// 键值
    /// </summary>
    public class ItemKeyValue {        
        /// <summary>
        /// 标识符
        /// </summary>
        public int Id {
            get;
            set;
        }
        /// <summary>
        /// 这里严格来说不应该用键值对的映射
        /// 固定显示项的key就是显示的值
        /// 下拉菜单显示KeyValues.Values
        /// 复选框显示KeyValues.Keys
        /// 编辑框显示KeyValues.Keys.First
        /// </summary>
        public Dictionary<string, string> KeyValues {
            get;
            set;
        }
        /// <summary>
        /// 构造
        /// </summary>
        public ItemKeyValue() {
            // Starts empty rather than null, so callers can read or add entries without a null
            // check; replacing the whole dictionary through the setter is still possible.
            KeyValues = new Dictionary<string, string>();
        }
    }
}
