/*
 * Provides an editable vehicle picker whose drop-down lists devices from DeviceManager and narrows
 * as the user types. On its first Loaded event the control copies every device into a private
 * cache, or only devices whose Online is 1 when the Online property is 1, and hands each one to
 * the UI dispatcher for adding to Vehicles. Typing swaps the combo box's items for cache entries
 * that match by name or id. Picking an item raises the direct ItemSelected routed event carrying
 * the DevNode. Setting SelectedDevId shows the matching cached name in the inner text box, so it
 * only resolves once the cache has been filled.
 */
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Service;
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MIVOMEX.DevUpgrade.Controls
{
    /// <summary>
    /// VehicleSearchCombox.xaml 的交互逻辑
    /// 自动完成；搜索自定义
    /// </summary>
    [Export]
    public partial class VehicleSearchCombox
    {
        /// <summary>
        /// Read only on the first load: 1 keeps just devices whose own Online value is 1, while any
        /// other value, including the default 0, lists every device.
        /// </summary>
        public static readonly DependencyProperty OnlineProperty =
            DependencyProperty.Register("Online", typeof(int), typeof(VehicleSearchCombox), new PropertyMetadata(0));

        public static readonly DependencyProperty IdentityProperty =
            DependencyProperty.Register("Identity", typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Changes are copied into the inner text box by OnSelectedDevIdChanged; a null or empty id
        /// is ignored and leaves the text as it was.
        /// </summary>
        public static readonly DependencyProperty SelectedDevIdProperty =
            DependencyProperty.Register("SelectedDevId", typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(null, OnSelectedDevIdChanged));

        /// <summary>
        /// Direct routing means only handlers attached to this control receive the event; it does
        /// not bubble to parent elements.
        /// </summary>
        public static readonly RoutedEvent ItemSelectedRoutedEvent =
            EventManager.RegisterRoutedEvent("ItemSelectedRoutedEvent", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VehicleSearchCombox));

        /// <summary>
        /// Set on the first Loaded event, so later Loaded events do not fill the cache a second
        /// time.
        /// </summary>
        private bool _hasLoaded = false;
        private bool _isLoadVechilesCompleted = false;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Master list of devices, filled once on load and not cleared here; text filtering and
        /// GetDevice both work from it.
        /// </summary>
        private List<DevNode> _vehiclesCache = new List<DevNode>();
        private DeviceManager _devManager;
        public event RoutedEventHandler ItemSelected
        {
            add
            {
                AddHandler(ItemSelectedRoutedEvent, value);
            }
            remove
            {
                RemoveHandler(ItemSelectedRoutedEvent, value);
            }
        }

        public int Online
        {
            get { return (int)GetValue(OnlineProperty); }
            set { SetValue(OnlineProperty, value); }
        }

        public VehicleSearchCombox()
        {
            InitializeComponent();
            // Both services are resolved from the service locator, so they must be registered
            // before this control is created.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _devManager = ServiceLocator.Current.GetInstance<DeviceManager>();
            Vehicles = new ObservableCollection<DevNode>();
            combox.ItemsSource = Vehicles;

            combox.SelectionChanged += Combox_SelectionChanged;
            combox.PreviewTextInput += Combox_PreviewTextInput;

            // Looks for a TextBox inside the combo box; when none is found, no key handler is
            // attached.
            var textBoxes = combox.FindVisualChildren<TextBox>().ToList();
            if (textBoxes.Any())
            {
                var box = textBoxes.FirstOrDefault();
                box.PreviewKeyDown += TextBox_PreviewKeyDown;
            }
            Loaded += VehicleSearchCombox_Loaded;
            GotFocus += VehicleSearchCombox_GotFocus;
            LostFocus += VehicleSearchCombox_LostFocus;
        }

        private void Combox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        public string Identity
        {
            get { return (string)GetValue(IdentityProperty); }
            set { SetValue(IdentityProperty, value); }
        }

        private static void OnSelectedDevIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = d as VehicleSearchCombox;
            if (obj == null) return;
            var devId = e.NewValue?.ToString();
            if (string.IsNullOrEmpty(devId)) return;
            var textBoxes = obj.FindVisualChildren<TextBox>().ToList();
            if (textBoxes.Any())
            {
                var box = textBoxes.FirstOrDefault();
                // The lookup uses the cache, so before the first load fills it the node is null
                // and the box text is cleared.
                var node = obj.GetDevice(devId);
                box.Text = node?.Name;
            }
        }

        public string SelectedDevId
        {
            get { return (string)GetValue(SelectedDevIdProperty); }
            set { SetValue(SelectedDevIdProperty, value); }
        }

        /// <summary>
        /// Any key press reopens the drop-down so that the list of matches stays visible while
        /// editing.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            combox.IsDropDownOpen = true;
            combox.StaysOpenOnEdit = true;
        }

        private void VehicleSearchCombox_LostFocus(object sender, RoutedEventArgs e)
        {
            combox.IsDropDownOpen = false;
            combox.StaysOpenOnEdit = false;
        }

        private void VehicleSearchCombox_GotFocus(object sender, RoutedEventArgs e)
        {
            combox.IsDropDownOpen = true;
            combox.StaysOpenOnEdit = true;
        }


        private void VehicleSearchCombox_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded || _isLoadVechilesCompleted) return;
            _hasLoaded = true;
            // Online is read here and nowhere else, so changing it after the first load has no
            // effect on the list.
            if (Online == 1)
            {
                _devManager.GetAllDevice().Where(v => v.Online == 1).ToList().ForEach(dev => _vehiclesCache.Add(dev));
            }
            else
            {
                _devManager.GetAllDevice().ForEach(dev => _vehiclesCache.Add(dev));
            }
            _vehiclesCache.ForEach(v =>
            {
                // Vehicles receives the same DevNode instances as the cache, with one dispatcher
                // call per device.
                DispatcherHelper.CheckBeginInvokeOnUI(() => { Vehicles.Add(v); });
            });           
        }
        private void Combox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change with no added items, such as SelectedIndex being set to -1 when the text is
            // cleared, raises nothing.
            if (e.AddedItems.Count == 0) return;
            ItemSelectedEventArgs args = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender);
            {
                // Only the first added item is reported, and an item that is not a DevNode gives a
                // null SelectedItem.
                args.SelectedItem = e.AddedItems[0] as DevNode;
            };
            RaiseEvent(args);
        }
        public ObservableCollection<DevNode> Vehicles
        {
            get; set;
        }
 
        private void Combox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Matching ignores case and surrounding spaces: typing " AB1" gives the key "ab1",
            // which matches a Name of "Ab123".
            var key = combox.Text.ToLower().Trim();
            if (string.IsNullOrEmpty(key))
            {
                // Clearing the text raises ItemSelected with a placeholder DevNode whose DevId is
                // empty. It then drops the selection and shows the whole cache again.
                ItemSelectedEventArgs args = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
                {
                    SelectedItem = new DevNode() { DevId = "" }
                };
                RaiseEvent(args);
                combox.SelectedIndex = -1;
                // From here on the items come from the cache or a filtered copy, no longer from
                // Vehicles.
                combox.ItemsSource = _vehiclesCache;
            }
            else
            {
                combox.SelectedValue = null;
                // A device matches when the key occurs in its Name, DevId or DevNameID.
                combox.ItemsSource = _vehiclesCache.Where(v => v.Name.ToLower().Contains(key) || v.DevId.ToLower().Contains(key) || v.DevNameID.ToLower().Contains(key)).ToList();
            }
            combox.IsDropDownOpen = true;
        }

        public DevNode GetDevice(string devId)
        {
            // Compares ids exactly and with case. It returns null when no cached device has that
            // id, including while the cache is still empty.
            return _vehiclesCache.FirstOrDefault(v => v.DevId == devId);
        }
    }

}
