using System.Windows;

namespace MIVOMEX.Framework
{
    /// <summary>
    /// Base window of the tools' dialogs: opened with Show or ShowDialog (which returns the
    /// dialog result), centred over its owner.
    /// </summary>
    public class BaseDialog : Window
    {
        public BaseDialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
