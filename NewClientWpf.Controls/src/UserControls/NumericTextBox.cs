using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Text box for parameter numbers: typed and pasted text is taken only when it is digits with
    /// at most one decimal point.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            DataObject.AddPastingHandler(this, OnPasting);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !IsNumeric(e.Text);
            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var text = e.DataObject.GetData(typeof(string)) as string;
            if (text == null || !IsNumeric(text))
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Whether the box still holds a number once the new text replaces the selection.
        /// </summary>
        private bool IsNumeric(string input)
        {
            var result = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, input);
            return result.All(c => char.IsDigit(c) || c == '.') && result.Count(c => c == '.') <= 1;
        }
    }
}
