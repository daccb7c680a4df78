/*
 * Moves main channel settings from this view's controls into their row models. The ComboBox
 * handlers take the first newly selected KeyValueModel and write its Value into one property of
 * the sender's DataContext. Two NumericTextBox handlers copy raw text on focus loss. Two model
 * types are served: EncodeMode and the unprefixed handlers read a MainChannelItemModel, while most
 * JT-prefixed handlers, plus EncCtrlMode, EncodeOsd, Gop and Bitrate, read a
 * JTMainChannelItemModel. A control wired to a handler for the other model type finds no model and
 * changes nothing, and the handlers keep no state of their own.
 */
using System.Windows;
using System.Windows.Controls;
using NewClientWpf.Controls.UserControls;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;

namespace NewClientWpf.Modules.Device.View.ParamConfig
{
    /// <summary>
    ///     MainChannelView.xaml 的交互逻辑
    /// </summary>
    public partial class MainChannelView
    {
        public MainChannelView()
        {
            InitializeComponent();
        }

        private void VideoEnable_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Removing the selection raises this event with no added items; leaving early avoids
            // reading AddedItems[0] from an empty list.
            if (e.AddedItems.Count == 0) return;

            // The target model is the ComboBox's DataContext. A different sender or DataContext
            // type yields null, and the write below is skipped.
            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                // The property is assigned only on a real change, so re-selecting the held value
                // leaves the model untouched.
                if (mainChannelItemModel.VideoEnable != keyValueModel.Value)
                {
                    mainChannelItemModel.VideoEnable = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// Same pattern as VideoEnable, but it writes the lower-case isPreview property of
        /// MainChannelItemModel.
        /// </summary>
        private void IsPreview_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.isPreview != keyValueModel.Value)
                {
                    mainChannelItemModel.isPreview = keyValueModel.Value;
                }
            }
        }

        private void HaveAudio_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.HaveAudio != keyValueModel.Value)
                {
                    mainChannelItemModel.HaveAudio = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// Resolution, Quality and FrameRate store the chosen item's Value as it is; nothing here
        /// parses or bounds it.
        /// </summary>
        private void Resolution_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.Resolution != keyValueModel.Value)
                {
                    mainChannelItemModel.Resolution = keyValueModel.Value;
                }
            }
        }

        private void Quality_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.Quality != keyValueModel.Value)
                {
                    mainChannelItemModel.Quality = keyValueModel.Value;
                }
            }
        }

        private void FrameRate_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.FrameRate != keyValueModel.Value)
                {
                    mainChannelItemModel.FrameRate = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// Writes the lower-case isRec property, with the same empty-selection and unchanged-value
        /// guards as the handlers above.
        /// </summary>
        private void IsRec_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.isRec != keyValueModel.Value)
                {
                    mainChannelItemModel.isRec = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// This handler reads a JTMainChannelItemModel, so it acts only where the DataContext is
        /// the JT model, and the chosen Value goes to LossALMEnable.
        /// </summary>
        private void JTVideoEnable_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.LossALMEnable != keyValueModel.Value)
                {
                    mainChannelItemModel.LossALMEnable = keyValueModel.Value;
                }
            }
        }

        private void JTIsPreview_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// HaveAudio is set here on the JT model, with the same change check as the
        /// MainChannelItemModel handler.
        /// </summary>
        private void JTHaveAudio_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.HaveAudio != keyValueModel.Value)
                {
                    mainChannelItemModel.HaveAudio = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// The JT resolution box writes the same-named Resolution property, but on a
        /// JTMainChannelItemModel; bound to a MainChannelItemModel row, it does nothing.
        /// </summary>
        private void JTResolution_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.Resolution != keyValueModel.Value)
                {
                    mainChannelItemModel.Resolution = keyValueModel.Value;
                }
            }
        }

        private void JTQuality_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// FrameRate on the JT model is copied as the raw Value, the same as in the non-JT handler.
        /// </summary>
        private void JTFrameRate_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.FrameRate != keyValueModel.Value)
                {
                    mainChannelItemModel.FrameRate = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// isRec on the JT model takes the chosen Value only when it differs from the current one.
        /// </summary>
        private void JTIsRec_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.isRec != keyValueModel.Value)
                {
                    mainChannelItemModel.isRec = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// EncCtrlMode and EncodeOsd have no JT prefix but still read a JTMainChannelItemModel, so
        /// a row bound to MainChannelItemModel makes them do nothing.
        /// </summary>
        private void EncCtrlMode_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.EncCtrlMode != keyValueModel.Value)
                {
                    mainChannelItemModel.EncCtrlMode = keyValueModel.Value;
                }
            }
        }

        private void EncodeOsd_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as JTMainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.EncodeOsd != keyValueModel.Value)
                {
                    mainChannelItemModel.EncodeOsd = keyValueModel.Value;
                }
            }
        }

        /// <summary>
        /// Copies the NumericTextBox text into Gop on focus loss. A sender that is not a
        /// NumericTextBox gives a null textBox, and the ?. turns that into a null model, so the
        /// write is skipped.
        /// </summary>
        private void Gop_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as NumericTextBox;
            var mainChannelItemModel = textBox?.DataContext as JTMainChannelItemModel;

            if (mainChannelItemModel != null)
            {
                // The text goes in unparsed, so an empty box stores an empty string.
                mainChannelItemModel.Gop = textBox.Text;
            }
        }

        /// <summary>
        /// Bitrate text reaches the BitRate property by the same focus-loss path as Gop.
        /// </summary>
        private void Bitrate_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as NumericTextBox;
            var mainChannelItemModel = textBox?.DataContext as JTMainChannelItemModel;

            if (mainChannelItemModel != null)
            {
                mainChannelItemModel.BitRate = textBox.Text;
            }
        }

        /// <summary>
        /// Unlike the encoder-control and OSD handlers above, this one reads a MainChannelItemModel
        /// and writes its lower-case encodeMode property.
        /// </summary>
        private void EncodeMode_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;

            var mainChannelItemModel = (sender as ComboBox)?.DataContext as MainChannelItemModel;

            var keyValueModel = e.AddedItems[0] as KeyValueModel;

            if (mainChannelItemModel != null && keyValueModel != null)
            {
                if (mainChannelItemModel.encodeMode != keyValueModel.Value)
                {
                    mainChannelItemModel.encodeMode = keyValueModel.Value;
                }
            }
        }
    }
}
