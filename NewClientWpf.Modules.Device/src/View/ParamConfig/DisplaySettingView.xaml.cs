/*
 * Keeps display setting models in step with the ComboBox choices in this view. Each handler takes
 * the first newly selected KeyValueModel and writes its Value into the DisplayItemModel or
 * VoChnItemModel that is the sending ComboBox's DataContext. The handlers share no state and run
 * independently. Enc and Preview take the Value as it is, while the two channel handlers turn it
 * into an int first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    /// DisplaySettingView.xaml 的交互逻辑
    /// </summary>
    public partial class DisplaySettingView
    {
        public DisplaySettingView()
        {
            InitializeComponent();
        }

        private void Enc_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when the selection is removed, leaving AddedItems empty;
            // returning here keeps AddedItems[0] from throwing.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // A sender that is not a ComboBox, or a DataContext of another type, yields null here,
            // and the check below then skips the write.
            DisplayItemModel displayItemModel = (sender as ComboBox)?.DataContext as DisplayItemModel;

            KeyValueModel keyValueModel = e.AddedItems[0] as KeyValueModel;
 
            if (displayItemModel != null && keyValueModel != null)
            {
                // Writing only on a difference keeps the setter from running when the box
                // re-selects the value the model already holds.
                if (displayItemModel.Enc != keyValueModel.Value)
                {
                    displayItemModel.Enc = keyValueModel.Value;
                }
            }
        }

        private void Preview_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            DisplayItemModel displayItemModel = (sender as ComboBox)?.DataContext as DisplayItemModel;

            KeyValueModel keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (displayItemModel != null && keyValueModel != null)
            {
                if (displayItemModel.Preview != keyValueModel.Value)
                {
                    displayItemModel.Preview = keyValueModel.Value;
                }
            }
        }

        private void Channel_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            VoChnItemModel voChnItemModel = (sender as ComboBox)?.DataContext as VoChnItemModel;

            KeyValueModel keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (voChnItemModel != null && keyValueModel != null)
            {
                // The int is compared through its string form, so a Value of "03" differs from "3"
                // and still writes 3. Convert.ToInt32 returns 0 for a null Value and throws
                // FormatException for non-numeric text.
                if (voChnItemModel.VoChn.ToString() != keyValueModel.Value)
                {
                    voChnItemModel.VoChn = Convert.ToInt32(keyValueModel.Value);
                }
            }
        }

        private void MapChannel_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            VoChnItemModel voChnItemModel = (sender as ComboBox)?.DataContext as VoChnItemModel;

            KeyValueModel keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (voChnItemModel != null && keyValueModel != null)
            {
                // This uses the same string comparison and int conversion as the VoChn handler,
                // applied to ViChnMap.
                if (voChnItemModel.ViChnMap.ToString() != keyValueModel.Value)
                {
                    voChnItemModel.ViChnMap = Convert.ToInt32(keyValueModel.Value);
                }
            }
        }
    }
}
