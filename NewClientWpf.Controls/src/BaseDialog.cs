using System.ComponentModel;
using System.Windows;

namespace NewClientWpf.Controls
{
    /// <summary>
    /// Base window of the client's dialogs: opened with Show or ShowDialog, centred over its
    /// owner. With CloseHide set, closing only hides the dialog so its opener can show it again.
    /// </summary>
    public class BaseDialog : Window
    {
        public BaseDialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// When true, a close request hides the dialog instead of closing it.
        /// </summary>
        public bool CloseHide { get; set; }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (CloseHide && !e.Cancel)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
