/*
 * Provides a searchable vehicle combo box. It builds a vehicle cache and a group cache from the
 * DeviceManager singleton and mirrors the vehicle cache into the Vehicles collection that the
 * inner combo box starts bound to. Typed text filters that cache by name, id or the combined
 * "name(id)" label. The caches are filled either on the first Loaded or whenever DeviceManager
 * reports that vehicle loading completed, which clears and rebuilds them; the Online property
 * decides whether only devices with IOnline equal to 1 are taken. Aggregator events let other
 * views pick a vehicle for the instance with a matching Identity and add, edit or remove vehicles
 * in both the cache and Vehicles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;

namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// VehicleSearchCombox.xaml 的交互逻辑
    /// </summary>
    [Export]
    public partial class VehicleSearchCombox : UserControl
    {
        /// <summary>
        /// Registered with Direct routing, so only handlers attached to this control receive it. It
        /// is raised from Combox_SelectionChanged and from the empty-text branches of the text and
        /// key handlers.
        /// </summary>
        public static readonly RoutedEvent ItemSelectedRoutedEvent = EventManager.RegisterRoutedEvent("ItemSelectedRoutedEvent",
            RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VehicleSearchCombox));

        /// <summary>
        /// Handlers are typed as RoutedEventHandler, so they must cast the args to
        /// ItemSelectedEventArgs to read SelectedItem.
        /// </summary>
        public event RoutedEventHandler ItemSelected
        {
            add { AddHandler(ItemSelectedRoutedEvent, value); }
            remove { RemoveHandler(ItemSelectedRoutedEvent, value); }
        }

        /// <summary>
        /// Read only when the caches are built: 1 keeps devices whose IOnline is 1, and any other
        /// value, including the default 0, keeps all devices. Changes are not watched and only
        /// affect the next rebuild.
        /// </summary>
        public static readonly DependencyProperty OnlineProperty = DependencyProperty.Register("Online",
            typeof(int), typeof(VehicleSearchCombox), new PropertyMetadata(0));

        public int Online
        {
            get { return (int)GetValue(OnlineProperty); }
            set { SetValue(OnlineProperty, value); }
        }

        /// <summary>
        /// Tag compared against SelectSearchVehicleEvent payloads and published with
        /// ShowVehicleSearchWindowEvent, so several instances sharing the aggregator each react
        /// only to requests carrying their own Identity.
        /// </summary>
        public static readonly DependencyProperty IdentityProperty = DependencyProperty.Register("Identity",
           typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(string.Empty));

        public string Identity
        {
            get { return (string)GetValue(IdentityProperty); }
            set { SetValue(IdentityProperty, value); }
        }

        public static readonly DependencyProperty ShowSearchButtonProperty = DependencyProperty.Register("ShowSearchButton",
            typeof(bool), typeof(VehicleSearchCombox), new PropertyMetadata(false, OnShowSearchButtonChanged));

        /// <summary>
        /// Shows or collapses the button named search: a null value collapses it, and otherwise the
        /// value is parsed from its string form, so true shows it and false collapses it. WPF does
        /// not run this callback for the default false, so until the property is set the button
        /// keeps the visibility given in markup.
        /// </summary>
        private static void OnShowSearchButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var searchCombox = d as VehicleSearchCombox;
            if (searchCombox == null) return;
            if (e.NewValue == null)
            {
                searchCombox.search.Visibility = Visibility.Collapsed;
                return;
            }
            bool show;
            if (bool.TryParse(e.NewValue.ToString(), out show))
            {
                searchCombox.search.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            }

        }

        public bool ShowSearchButton
        {
            get { return (bool)GetValue(ShowSearchButtonProperty); }
            set { SetValue(ShowSearchButtonProperty, value); }
        }

        public static readonly DependencyProperty SelectedDevIdProperty = DependencyProperty.Register("SelectedDevId",
            typeof(string), typeof(VehicleSearchCombox), new PropertyMetadata(null, OnSelectedDevIdChanged));

        /// <summary>
        /// Writes the cached label of the vehicle into the first TextBox that FindVisualChildren
        /// returns, i.e. the editable text part. Null or empty ids are ignored and leave the text
        /// as it is. Because the lookup goes through _vehiclesCache, an id not in the cache (or set
        /// before the caches are filled) yields null text.
        /// </summary>
        private static void OnSelectedDevIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var searchCombox = d as VehicleSearchCombox;
            if (searchCombox == null) return;
            var newVehicleId = e.NewValue?.ToString();
            if (string.IsNullOrEmpty(newVehicleId)) return;
            var textBoxList = searchCombox.FindVisualChildren<TextBox>().ToList();
            if (textBoxList.Any())
            {
                var tb = textBoxList.FirstOrDefault();
                var device = searchCombox.GetDevice(newVehicleId);
                tb.Text = device?.DevNameID;
            }
        }

        public string SelectedDevId
        {
            get { return (string)GetValue(SelectedDevIdProperty); }
            set { SetValue(SelectedDevIdProperty, value); }
        }

        /// <summary>
        /// Master vehicle list that filtering searches and that GetDevice, edits and deletions look
        /// up; each add and remove in this class also applies the same instance to Vehicles.
        /// </summary>
        private List<VehicleComboBoxItemModel> _vehiclesCache = new List<VehicleComboBoxItemModel>();
        /// <summary>
        /// Group entries using the group nID as DevId and the group name for both labels; the text
        /// handler consults them only when no vehicle matches.
        /// </summary>
        private List<VehicleComboBoxItemModel> _groupCache = new List<VehicleComboBoxItemModel>();

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Stops the Loaded handler from filling the caches again when the control is loaded a
        /// second time.
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Set once the completion handler has rebuilt the caches; the Loaded handler then skips
        /// its own fill so entries are not doubled.
        /// </summary>
        private bool _isLoadVechilesCompleted;


        public VehicleSearchCombox()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Vehicles = new ObservableCollection<VehicleComboBoxItemModel>();
            // Starts bound to Vehicles; the filtering handlers later swap ItemsSource for
            // _vehiclesCache or a filtered copy.
            combox.ItemsSource = Vehicles;
            combox.SelectionChanged += Combox_SelectionChanged;
            combox.PreviewTextInput += Combox_PreviewTextInput;
            // The key handler is attached only when a TextBox is already in the visual tree at
            // construction time.
            var textboxs = combox.FindVisualChildren<TextBox>().ToList();
            if (textboxs.Any())
            {
                textboxs.FirstOrDefault().PreviewKeyDown += TextBox_PreviewKeyDown;
            }

            this.Loaded += VehicleSearchCombox_Loaded;
            this.GotFocus += VehicleSearchCombox_GotFocus;
            this.LostFocus += VehicleSearchCombox_LostFocus;

            // keepSubscriberReferenceAlive is false, so the aggregator holds this control weakly
            // and the subscription ends once the control is collected.
            _eventAggregator.GetEvent<SelectSearchVehicleEvent>().Subscribe(dev =>
            {
                // Only requests tagged with this control's Identity are handled. A known device
                // sets the text to "name(id)" and selects the matching item in Vehicles, which is
                // null if that item is not listed; an unknown id selects the first item, or none
                // when Vehicles is empty. A non-null selection goes through
                // Combox_SelectionChanged and raises ItemSelected.
                if (dev.Identity != Identity) return;
                var vehicle = DeviceManager.Instance.GetDevice(dev.DevId);
                if (vehicle != null)
                {
                    combox.Text = $"{vehicle.DevName}({vehicle.DevID})";
                    combox.SelectedItem = Vehicles.FirstOrDefault(x => x.DevId == vehicle.DevID);
                    combox.IsDropDownOpen = false;
                }
                else
                {

                    combox.SelectedItem = Vehicles.FirstOrDefault();
                    combox.IsDropDownOpen = false;
                }

            }, ThreadOption.UIThread, false);

            // Delivered on the UI thread, so the handler can change the caches and Vehicles
            // directly.
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Subscribe(OnWebConfigChanged, ThreadOption.UIThread);

            // Held weakly, so the DeviceManager singleton does not keep a discarded control alive.
            WeakEventManager<DeviceManager, LoadVechilesCompletedEventArgs>.AddHandler(DeviceManager.Instance, nameof(DeviceManager.LoadVechilesCompletedEvent), Instance_LoadVechilesCompletedEvent);
        }

        /// <summary>
        /// Rebuilds everything on the UI thread: it clears both caches and Vehicles, refills the
        /// vehicle cache from DeviceManager.Devices (online only when Online is 1), copies it into
        /// Vehicles, marks loading complete, then rebuilds the group cache. It runs on every
        /// completion event, so a repeated load replaces the entries instead of appending to them.
        /// </summary>
        private void Instance_LoadVechilesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                _vehiclesCache.Clear();
                _groupCache.Clear();
                Vehicles.Clear();
                if (Online == 1)
                {
                    DeviceManager.Instance.Devices.Where(v => v.IOnline == 1).ToList().ForEach(dev =>
                    {
                        _vehiclesCache.Add(new VehicleComboBoxItemModel
                        {
                            DevId = dev.DevID,
                            DevName = dev.DevName,
                            DevNameID = $"{dev.DevName}({dev.DevID})"
                        });

                    });
                }
                else
                {
                    DeviceManager.Instance.Devices.ForEach(dev =>
                    {
                        _vehiclesCache.Add(new VehicleComboBoxItemModel
                        {
                            DevId = dev.DevID,
                            DevName = dev.DevName,
                            DevNameID = $"{dev.DevName}({dev.DevID})"
                        });
                    });
                }

                _vehiclesCache.ForEach(v =>
                {
                    Vehicles.Add(v);
                });
                // From here on the Loaded handler returns at once.
                _isLoadVechilesCompleted = true;
                DeviceManager.Instance.DeviceGroups.ForEach(group =>
                {
                    _groupCache.Add(new VehicleComboBoxItemModel
                    {
                        DevId = group.nID.ToString(),
                        DevName = group.Name,
                        DevNameID = group.Name,

                    });
                });
            });
        }

        private void Combox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        /// <summary>
        /// Any key in the editable text opens the drop-down and keeps it open while editing.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            combox.IsDropDownOpen = true;
            combox.StaysOpenOnEdit = true;
        }

        /// <summary>
        /// Leaving the control closes the list and ends the stay-open-on-edit mode that typing or
        /// focus turned on.
        /// </summary>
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


        /// <summary>
        /// First-load fill, skipped when a previous Loaded ran or the completion event already
        /// filled the caches. Unlike the completion path it clears nothing. It adds each vehicle to
        /// Vehicles through its own DispatcherHelper.CheckBeginInvokeOnUI call.
        /// </summary>
        private void VehicleSearchCombox_Loaded(object sender, RoutedEventArgs e)
        {
            if (_hasLoaded || _isLoadVechilesCompleted) return;
            _hasLoaded = true;
            if (Online == 1)
            {
                DeviceManager.Instance.Devices.Where(v => v.IOnline == 1).ToList().ForEach(dev =>
                {
                    _vehiclesCache.Add(new VehicleComboBoxItemModel
                    {
                        DevId = dev.DevID,
                        DevName = dev.DevName,
                        DevNameID = $"{dev.DevName}({dev.DevID})"
                    });
                });
            }
            else
            {
                DeviceManager.Instance.Devices.ForEach(dev =>
                {
                    _vehiclesCache.Add(new VehicleComboBoxItemModel
                    {
                        DevId = dev.DevID,
                        DevName = dev.DevName,
                        DevNameID = $"{dev.DevName}({dev.DevID})"
                    });
                });
            }

            DeviceManager.Instance.DeviceGroups.ForEach(group =>
            {
                _groupCache.Add(new VehicleComboBoxItemModel
                {
                    DevId = group.nID.ToString(),
                    DevName = group.Name,
                    DevNameID = group.Name,
                });
            });

            _vehiclesCache.ForEach(v =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Vehicles.Add(v);
                });
            });
        }

        /// <summary>
        /// Raises ItemSelected with the first newly selected item. A deselection alone, such as
        /// SelectedIndex set to -1, has no added items and raises nothing. The args carry the inner
        /// combo box as their source.
        /// </summary>
        private void Combox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;
            var args = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
            {
                SelectedItem = e.AddedItems[0] as VehicleComboBoxItemModel
            };
            RaiseEvent(args);
        }



        /// <summary>
        /// combox show item source
        /// </summary>
        public ObservableCollection<VehicleComboBoxItemModel> Vehicles { get; set; }






        /// <summary>
        /// Filters on every text change with a case-insensitive substring match of the trimmed text
        /// against DevName, DevId and DevNameID. For example, " AB " becomes key "ab" and matches a
        /// vehicle named "Cab" or one with id "ab12". Empty text raises ItemSelected with an item
        /// whose DevId is empty, clears the selection and shows the full cache.
        /// </summary>
        private void Combox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var key = combox.Text.ToLower().Trim();
            if (string.IsNullOrEmpty(key))
            {
                var args = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
                {
                    SelectedItem = new VehicleComboBoxItemModel { DevId = "" }
                };
                RaiseEvent(args);
                combox.SelectedIndex = -1;
                combox.ItemsSource = _vehiclesCache;
            }
            else
            {
                // Drops the current selection before the list is replaced.
                combox.SelectedValue = null;
                var s = _vehiclesCache.Where(v => v.DevName.ToLower().Contains(key) || v.DevId.ToLower().Contains(key) || v.DevNameID.ToLower().Contains(key)).ToList();
                combox.ItemsSource = s;
                // When no vehicle matches, groups whose name contains the key are listed instead;
                // when neither matches, the list is empty.
                if (s.Count == 0)
                {
                    s = _groupCache.Where(v => v.DevName.ToLower().Contains(key)).ToList();
                    combox.ItemsSource = s;
                }
            }
            combox.IsDropDownOpen = true;
        }


        /// <summary>
        /// Exact, case-sensitive DevId match in the vehicle cache only, so group ids, devices
        /// excluded by Online, and any id before the caches are filled all return null.
        /// </summary>
        public VehicleComboBoxItemModel GetDevice(string devId)
        {
            return _vehiclesCache.FirstOrDefault(v => v.DevId == devId);
        }


        /// <summary>
        /// search车辆
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Search_OnClick(object sender, RoutedEventArgs e)
        {
            // Publishes Identity as the payload, the same value the SelectSearchVehicleEvent
            // handler compares against.
            CommonHelper.IsOnwerMap = false;
            _eventAggregator.GetEvent<ShowVehicleSearchWindowEvent>().Publish(Identity);
        }

        /// <summary>
        /// Handles only device information changes; other types and unparsable JSON are ignored,
        /// with exceptions just logged.
        /// </summary>
        private void OnWebConfigChanged(string jsonData)
        {
            try
            {
                JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonData);
                int changeType = jsonObj.GetToken<int>("$.changeType");
                uint msgType = jsonObj.GetToken<uint>("$.msgType");

                // An Add for an id already cached is applied as an edit, so a repeated add does
                // not duplicate the entry. An Edit for an unknown id is ignored by
                // DoDevInfoChanged, and a Delete for an unknown id is ignored by DoDeleteDev.
                if (msgType == (uint)WebNotifyMsgType.WEB_NOTIFY_MSG_DEVICE_INFO_CHANGE)
                {
                    DevJsonModel model = jsonObj.GetToken<DevJsonModel>("$.data");
                    if (model == null)
                        return;
                    var device = _vehiclesCache.FirstOrDefault(v => v.DevId == model.DevId);
                    if (changeType == ChangeType.Add)
                    {
                        if (device != null)
                        {
                            DoDevInfoChanged(model, device);
                        }
                        else
                        {
                            DoAddDev(model);
                        }

                    }
                    else if (changeType == ChangeType.Edit)
                    {
                        DoDevInfoChanged(model, device);
                    }
                    else if (changeType == ChangeType.Delete)
                    {
                        DoDeleteDev(model.DevId);
                    }
                }
            }
            catch (Exception e)
            {
                CommonHelper.LogDebug($"an exception occurred in vehiclesearchcombox OnWebConfigChanged,error message is :{e.Message},stack trace is :{e.StackTrace}");
            }
        }

        /// <summary>
        /// Updates the shared item in place, so the one instance held by _vehiclesCache and
        /// Vehicles changes. For example, PlateNo "A1" with DevId "1001" gives the label
        /// "A1(1001)". Whether the shown text refreshes depends on VehicleComboBoxItemModel raising
        /// change notifications.
        /// </summary>
        private void DoDevInfoChanged(DevJsonModel model, VehicleComboBoxItemModel device)
        {
            if (device == null) return;
            device.DevName = model.PlateNo;
            device.DevNameID = model.PlateNo + "(" + model.DevId + ")";
        }

        /// <summary>
        /// Appends to both the cache and Vehicles without checking Online, so a device added here
        /// is listed whatever Online is.
        /// </summary>
        private void DoAddDev(DevJsonModel model)
        {
            var newDevice = new VehicleComboBoxItemModel()
            {
                DevId = model.DevId,
                DevName = model.PlateNo,
                DevNameID = model.PlateNo + "(" + model.DevId + ")",
            };
            _vehiclesCache.Add(newDevice);
            Vehicles.Add(newDevice);
        }

        /// <summary>
        /// Removes the same instance from both lists; an unknown id leaves both unchanged.
        /// </summary>
        private void DoDeleteDev(string modelDevId)
        {
            var existDevice = _vehiclesCache.FirstOrDefault(v => v.DevId == modelDevId);
            if (existDevice != null)
            {
                _vehiclesCache.Remove(existDevice);
                Vehicles.Remove(existDevice);
            }
        }


        /// <summary>
        /// Repeats the vehicle filter of the text handler on key release, without the group
        /// fallback and without touching the selection. Empty text raises ItemSelected with an
        /// empty DevId and shows the whole cache.
        /// </summary>
        private void Combox_OnKeyUp(object sender, KeyEventArgs e)
        {
            var key = combox.Text.ToLower().Trim();
            if (string.IsNullOrEmpty(key))
            {
                var args = new ItemSelectedEventArgs(ItemSelectedRoutedEvent, sender)
                {
                    SelectedItem = new VehicleComboBoxItemModel { DevId = "" }
                };
                RaiseEvent(args);
                combox.ItemsSource = _vehiclesCache;
            }
            else
            {
                combox.ItemsSource = _vehiclesCache.Where(v => v.DevName.ToLower().Contains(key) || v.DevId.ToLower().Contains(key) || v.DevNameID.ToLower().Contains(key)).ToList();
            }
            combox.IsDropDownOpen = true;
        }
    }


    /// <summary>
    /// combox item selectd event args
    /// </summary>
    public class ItemSelectedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// SelectedItem is null when the added item was not a VehicleComboBoxItemModel, and has an
        /// empty DevId when the text was cleared.
        /// </summary>
        public ItemSelectedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }
        public VehicleComboBoxItemModel SelectedItem { get; set; }
    }

    public static class DeviceListExtension
    {
        /// <summary>
        /// Adds the item when no entry has its DevId; otherwise it calls MemberClone on the
        /// existing entry with the new item, so the collection keeps its original instance. A null
        /// collection or null item does nothing.
        /// </summary>
        public static void AddNewItem(this ObservableCollection<VehicleComboBoxItemModel> source, VehicleComboBoxItemModel newItem)
        {
            if (source == null || newItem == null) return;
            var obj = source.FirstOrDefault(s => s.DevId == newItem.DevId);
            if (obj == null)
            {
                source.Add(newItem);
                return;
            }
            obj.MemberClone(newItem);

        }
    }
}
