using System.Windows.Controls;

namespace MIVOMEX.Framework.Control
{
    /// <summary>
    /// A virtualizing items panel that lets code scroll an item into view by index, even when
    /// its container has not been generated yet.
    /// </summary>
    public class MyVirtualizingStackPanel : VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            BringIndexIntoView(index);
        }
    }
}
