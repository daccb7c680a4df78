/*
 * Copies edits from fuel setting rows into their FuelSetItemModel. The alarm-enable ComboBox
 * writes the chosen KeyValueModel's Value when its selection changes, and three NumericTextBox
 * fields write their raw text when they lose focus. Each handler finds its model through the
 * sender's DataContext and shares no state with the others.
 */
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    /// FuelSetView.xaml 的交互逻辑
    /// </summary>
    public partial class FuelSetView
    {
        public FuelSetView()
        {
            InitializeComponent();
        }

        private void AlarmEnable_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems means the selection was removed, so there is no item to read and
            // nothing is written.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            FuelSetItemModel fuelSetItemModel = (sender as ComboBox)?.DataContext as FuelSetItemModel;

            KeyValueModel keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (fuelSetItemModel != null && keyValueModel != null)
            {
                // The model is set only when the selected value differs from the one it already
                // holds.
                if (fuelSetItemModel.AlarmEnable != keyValueModel.Value)
                {
                    fuelSetItemModel.AlarmEnable = keyValueModel.Value;
                }
            }
        }

        private void DeviceId_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // A sender of another control type gives null here. The ?. on the next line carries
            // that null through, so the model check skips the write instead of throwing.
            NumericTextBox numericTextBox = sender as NumericTextBox;
            FuelSetItemModel fuelSetItemModel = numericTextBox?.DataContext as FuelSetItemModel;

            if (fuelSetItemModel != null)
            {
                // The text is stored as a string without parsing, so an empty box writes an empty
                // string. This handler runs on focus loss, not on each keystroke.
                fuelSetItemModel.DeviceId = numericTextBox.Text;
            }
        }

        private void ValueLmt_OnLostFocus(object sender, RoutedEventArgs e)
        {
            NumericTextBox numericTextBox = sender as NumericTextBox;
            FuelSetItemModel fuelSetItemModel = numericTextBox?.DataContext as FuelSetItemModel;

            if (fuelSetItemModel != null)
            {
                fuelSetItemModel.ValueLmt = numericTextBox.Text;
            }
        }

        private void FuelCoe_OnLostFocus(object sender, RoutedEventArgs e)
        {
            NumericTextBox numericTextBox = sender as NumericTextBox;
            FuelSetItemModel fuelSetItemModel = numericTextBox?.DataContext as FuelSetItemModel;

            if (fuelSetItemModel != null)
            {
                // The FuelCoe field feeds the FuelCoeff property, by the same focus-loss path as
                // DeviceId.
                fuelSetItemModel.FuelCoeff = numericTextBox.Text;
            }
        }
    }
}
