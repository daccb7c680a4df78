using System.Windows.Controls;

namespace NewClientWpf.Controls.UserControls.DateTimePicker
{
    /// <summary>
    /// Button that shows only an icon; the date picker sets the icon's source for its mode.
    /// </summary>
    public partial class IconButton : Button
    {
        public IconButton()
        {
            InitializeComponent();
        }
    }
}
