using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Shows or hides tool bar menu items.
    /// </summary>
    public class ShowToolBarEventParam
    {
        public bool Show { get; set; }
        public List<int> MenuItemIds { get; set; }
    }
}
