using System.Windows.Controls;

namespace NewClientWpf.Infrastructure.Behaviors
{
    /// <summary>
    /// A virtualizing stack panel that can bring the item at an index into view, so a tree can
    /// generate and select an item that is not realised yet.
    /// </summary>
    public class MyVirtualizingStackPanel : VirtualizingStackPanel
    {
        public void BringIntoView(int index)
        {
            BringIndexIntoView(index);
        }
    }
}
