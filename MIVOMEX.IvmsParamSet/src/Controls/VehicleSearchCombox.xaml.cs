/*
 * An editable combo box for picking a device (DevNode) from the DeviceManager's list. On first
 * load it copies the devices into a private cache, optionally only those with Online == 1, and
 * fills the bound Vehicles collection from that cache. Typing filters the cache into a new
 * ItemsSource. Picking an item raises the ItemSelected routed event with the chosen DevNode.
 * Setting SelectedDevId looks the ID up in the same cache and writes the device name into the
 * combo's text box, so it only finds devices once loading has run.
 */
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.Controls
{
    [System.ComponentModel.Composition.Export]
    public partial class VehicleSearchCombox : UserControl
    {
        /// <summary>
        /// Direct routing means only handlers attached to this control receive the event; it does
        /// not bubble to ancestors.
        /// </summary>
        public static readonly RoutedEvent ItemSelectedRoutedEvent = EventManager.RegisterRoutedEvent(
            "ItemSelectedRoutedEvent", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VehicleSearchCombox));

        public event RoutedEventHandler ItemSelected
        {
            add { AddHandler(ItemSelectedRoutedEvent, value); }
            remove { RemoveHandler(ItemSelectedRoutedEvent, value); }
        }

        private bool _hasLoaded;
        private readonly IEventAggregator _eventAggregator;
        private DeviceManager _devManager;
        private bool _isLoadVechilesCompleted;
        public static readonly DependencyProperty OnlineProperty = DependencyProperty.Register(
            "Online", typeof(int), typeof(VehicleSearchCombox), new PropertyMetadata(0));
        /// <summary>
        /// Read only during the first Loaded event: 1 lists only devices whose Online is 1, and any
        /// other value lists all devices. Later changes do not refilter.
        /// </summary>
        public int Online
        {
            get { return (int)GetValue(OnlineProperty); }
            set { SetValue(OnlineProperty, value); }
        }

        /// <summary>
        /// Full device list used both for text filtering and for ID lookups. ItemsSource switches
        /// between Vehicles, filtered copies of this list, and this list itself.
        /// </summary>
        List<DevNode> _vehiclesCache = new List<DevNode>();
        public VehicleSearchCombox()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _devManager = ServiceLocator.Current.GetInstance<DeviceManager>();
            Vehicles = new ObservableCollection<DevNode>();
            combox.ItemsSource = Vehicles;

            combox.SelectionChanged += this.Combox_SelectionChanged;
            combox.PreviewTextInput += Combox_PreviewTextInput;

            // Only the first TextBox found in the combo's visual tree at this point gets the key
            // handler; if none exists yet, no handler is attached.
            var textBoxList = VisualElementHelper.FindVisualChildren<TextBox>(combox).ToList();
            if (textBoxList.Any())
            {
                textBoxList.FirstOrDefault().PreviewKeyDown += TextBox_PreviewKeyDown;
            }

            Loaded += VehicleSearchCombox_Loaded;
            GotFocus += VehicleSearchCombox_GotFocus;
            LostFocus += VehicleSearchCombox_LostFocus;
        }

        private void Combox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        public static readonly DependencyProperty IdentityProperty = DependencyProperty.Register(
            "Identity", typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(string.Empty));
        public string Identity
        {
            get { return (string)GetValue(IdentityProperty); }
            set { SetValue(IdentityProperty, value); }
        }
        public static readonly DependencyProperty SelectedDevIdProperty =
            DependencyProperty.Register("SelectedDevId", typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(null, OnSelectedDevIdChanged));

        /// <summary>
        /// A null or empty ID leaves the text as it is. An ID not found in the cache sets the text
        /// to null.
        /// </summary>
        private static void OnSelectedDevIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var combox = d as VehicleSearchCombox;
            if (combox == null)
                return;

            var id = e.NewValue?.ToString();
            if (string.IsNullOrEmpty(id))
                return;

            var textBoxList = VisualElementHelper.FindVisualChildren<TextBox>(combox).ToList();
            if (textBoxList.Any())
            {
                var textBox = textBoxList.FirstOrDefault();
                var device = combox.GetDevice(id);
                textBox.Text = device?.Name;
            }
        }

        public string SelectedDevId
        {
            get { return (string)GetValue(SelectedDevIdProperty); }
            set { SetValue(SelectedDevIdProperty, value); }
        }

        /// <summary>
        /// Any key press in the text box opens the drop-down, and StaysOpenOnEdit keeps it open
        /// while the user keeps typing.
        /// </summary>
        void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            combox.IsDropDownOpen = true;
            combox.StaysOpenOnEdit = true;
        }

        void VehicleSearchCombox_LostFocus(object sender, RoutedEventArgs e)
        {
            combox.IsDropDownOpen = false;
            combox.StaysOpenOnEdit = false;
        }

        void VehicleSearchCombox_GotFocus(object sender, RoutedEventArgs e)
        {
            combox.IsDropDownOpen = true;
            combox.StaysOpenOnEdit = true;
        }

        void VehicleSearchCombox_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once per control instance, so repeated Loaded events do not add duplicate
            // devices to the cache or to Vehicles.
            if (_hasLoaded || _isLoadVechilesCompleted)
                return;

            _hasLoaded = true;

            if (Online == 1)
            {
                _devManager.GetAllDevice().Where(v => v.Online == 1).ToList().ForEach(dev =>
                {
                    _vehiclesCache.Add(dev);
                });
            }
            else
            {
                _devManager.GetAllDevice().ForEach(dev =>
                {
                    _vehiclesCache.Add(dev);
                });
            }
            // Each cached device is added to Vehicles through
            // DispatcherHelper.CheckBeginInvokeOnUI rather than directly.
            _vehiclesCache.ForEach(v => DispatcherHelper.CheckBeginInvokeOnUI(() => Vehicles.Add(v)));
        }

        public ObservableCollection<DevNode> Vehicles
        {
            get;
            set;
        }

        void Combox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection, where nothing is added, raises no event. Only the first added item is
            // reported, and an item that is not a DevNode is reported as null.
            if (e.AddedItems.Count == 0) return;
            var arg = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
                    {
                        SelectedItem = e.AddedItems[0] as DevNode
                    };
            RaiseEvent(arg);
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on the trimmed text. For example, " AB "
        /// becomes "ab" and matches a device named "Cab-1" or with DevId "ab12".
        /// </summary>
        void Combox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var keyword = combox.Text.ToLower().Trim();

            if (string.IsNullOrEmpty(keyword))
            {
                // Clearing the text is reported as a selection of a DevNode whose DevId is empty,
                // so listeners can treat it as "no device".
                ItemSelectedEventArgs arg = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
                                            {
                                                SelectedItem = new DevNode() {DevId = ""}
                                            };
                this.RaiseEvent(arg);

                combox.SelectedIndex = -1;
                combox.ItemsSource = _vehiclesCache;
            }
            else
            {
                // The selection is cleared before the source is replaced with the filtered list.
                combox.SelectedValue = null;
                combox.ItemsSource =
                    _vehiclesCache.Where(
                        v => v.Name.ToLower().Contains(keyword) || v.DevId.ToLower().Contains(keyword)||v.DevNameID.ToLower().Contains(keyword)).ToList();
            }
            combox.IsDropDownOpen = true;
        }

        /// <summary>
        /// Exact, case-sensitive match on DevId; returns null if there is no match or the cache is
        /// not filled yet.
        /// </summary>
        public DevNode GetDevice(string devId)
        {
            return _vehiclesCache.FirstOrDefault(v => v.DevId == devId);
        }
    }

    /// <summary>
    /// Routed event arguments carrying the DevNode picked in the combo.
    /// </summary>
    public class ItemSelectedEventArgs : RoutedEventArgs
    {
        public DevNode SelectedItem { get; set; }

        public ItemSelectedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source) { }
    }
}
