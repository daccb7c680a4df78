using System.Windows.Controls;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Combo box of the record side bar whose items are picked with check boxes in their own
    /// item template.
    /// </summary>
    public class ComboxCheck : ComboBox
    {
    }
}
