/*
 * Backs a WPF tree of polling groups and their channels. The event aggregator is resolved from the
 * service locator, and the view model subscribes to add, refresh, menu-refresh and shell-closing
 * events. It also builds the commands the view binds to. Groups are loaded through SettingManager
 * for the current user's name, and changes to the list or to a group's IsBegin flag are persisted
 * with SettingManager.Save. Selection and double-click store the chosen item in currentModel, and
 * the context menu handlers act on it, so an item must be selected before the menu is used.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class PollingListViewModel : ObservableBase
    {
        /// <summary>
        /// Last group or channel picked by GroupSelectedCommand or MouseDbClcikCommand; a null
        /// argument leaves the previous value in place.
        /// </summary>
        public PollingGroupModel currentModel;

        private IEventAggregator _eventAggregator;

        private ObservableCollection<PollingGroupModel> _pollingGroups;

        private ContextMenu _treeContextMenu;

        public PollingListViewModel()
        {
            Init();
        }

        private void Init()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
            InitCmd();
            InitContextMenu();
        }

        private void Subscribe()
        {
            // Appends the published group and saves at once; this relies on PollingGroups having
            // been loaded already by LoadedCommand or a refresh.
            _eventAggregator.GetEvent<AddPollingGroupEvent>().Subscribe(data =>
            {
                PollingGroups.Add(data);
                SettingManager.Save();
            });
            _eventAggregator.GetEvent<RefreshPollingListEvent>().Subscribe(data =>
            {
                // Settings are re-read before filtering by user name, and the whole collection is
                // replaced so the bound tree picks up the new instance.
                SettingManager.Init();
                PollingGroups = SettingManager.GetPollingGroupByUserName(UserHelper.Instance.CurrentUser.UserName);
            });

            // A null payload is ignored without saving; otherwise only the first group whose Name
            // matches is marked stopped.
            _eventAggregator.GetEvent<RefreshPollingListMenu>().Subscribe(data =>
            {
                if (data == null)
                    return;

                foreach (var item in PollingGroups)
                {
                    if (item.Name.Equals(data.Name))
                    {
                        item.IsBegin = false;
                        break;
                    }
                }
                SettingManager.Save();
            });

            // PublisherThread makes this run synchronously while the shell closes, so every
            // running flag is cleared and saved before shutdown continues.
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
                {
                    if (PollingGroups != null)
                    {
                        foreach (var item in PollingGroups)
                        {
                            item.IsBegin = false;
                        }
                    }
                    SettingManager.Save();
                }, ThreadOption.PublisherThread);
        }

        private void InitCmd()
        {
            LoadedCommand = new DelegateCommand(() =>
            {
                SettingManager.Init();
                PollingGroups = SettingManager.GetPollingGroupByUserName(UserHelper.Instance.CurrentUser.UserName);
            });

            GroupSelectedCommand = new DelegateCommand<PollingGroupModel>(data =>
            {
                if (data != null)
                {
                    currentModel = data;
                }
            });

            // The menu is rebuilt on each right-click so its second item reads start or stop
            // according to the selected group's IsBegin; channels and an empty selection get no
            // menu.
            MouseRightCmd = new DelegateCommand(() =>
            {
                if (currentModel == null || currentModel.IsChannel)
                {
                    TreeContextMenu = null;
                    return;
                }
                InitContextMenu(currentModel);

            });

            // A channel is previewed directly with an offline tip. A group previews its children
            // in order, up to VideoParaHelper.LayoutMode of them.
            MouseDbClcikCommand = new DelegateCommand<PollingGroupModel>(data =>
            {
                if(data==null)
                    return;
                currentModel = data;
                // One tick value is shared by every preview started from this double-click and is
                // sent as PlayInfoModel.Ticks.
                long ticks = DateTime.Now.Ticks;
                if (data.IsChannel)
                {
                    StartPreviewDeviceVideo(data, ticks, showTip: true);
                }
                else
                {
                    int total = 0;
                    var list = data.Childs;
                    if (list == null) return;
                    list.ToList().ForEach(ch =>
                    {
                        // total counts attempts, not successful previews: with LayoutMode 4 and
                        // six children where the second is offline, children one to four are tried
                        // and only three start.
                        if (total < VideoParaHelper.LayoutMode)
                        {
                            StartPreviewDeviceVideo(ch, ticks, isDoubleClickGroup: true);
                            total++;
                        }
                    }); 
                    
                }
            });
        }

        /// <summary>
        /// Looks up the device by DevID and does nothing if it is unknown. Only when IOnline is 1
        /// does it publish the sidebar expansion and then a StartDevPreview command, with PlayType
        /// 1 when CommonHelper.IsJtDev matches the device type, else 0.
        /// </summary>
        private void StartPreviewDeviceVideo(PollingGroupModel data, long ticks, bool isDoubleClickGroup = false, bool showTip = false)
        {
            if (data == null)
                return;
            var device = DeviceManager.Instance.GetDevice(data.DevID);
            if (device == null)
                return;
            if (device.IOnline == 1)
            {
                bool isIpc = CommonHelper.IsJtDev(device.DevType);
                _eventAggregator.GetEvent<ExpandRightSideBarEvent>().Publish(true);
                _eventAggregator.GetEvent<VideoCmdEvent>().Publish(new VideoCmdModel
                                                                            {
                                                                                Cmd = VideoCmdEnum.StartDevPreview,
                                                                                Parameter = new PlayInfoModel
                                                                                                {
                                                                                                    DevID = data.DevID,
                                                                                                    Channel =  (int)data.ChannelID, 
                                                                                                    SteamMode = 1,
                                                                                                    PlayType = isIpc? 1 : 0, 
                                                                                                    IsDoubleClickGroup = isDoubleClickGroup, 
                                                                                                    Ticks = ticks
                                                                                                }
                                                                            });
            }
            else
            {
                // Offline devices show a tip only when showTip is set, so a group double-click
                // stays silent for offline children.
                if (showTip)
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    {
                        Message = ResourceHelper.FindKey("DevDisOnline")
                    });
            }
        }
        /// <summary>
        /// Without a model, as in Init, the operate item gets the start label. Item_Click
        /// dispatches on the item Name, so these names must match its switch cases.
        /// </summary>
        private void InitContextMenu(PollingGroupModel model = null)
        {
            var opString = ResourceHelper.FindKey("PollingStart");
            if (model != null && model.IsBegin)
            {
                opString = ResourceHelper.FindKey("PollingStop");
            }
            TreeContextMenu = new ContextMenu();
            MenuItem item = new MenuItem();
            item.Name = "DelGroup";
            item.Header = ResourceHelper.FindKey("PollingDel");
            item.Click += Item_Click;
            TreeContextMenu.Items.Add(item);
            item = new MenuItem();
            item.Name = "OperateGroup";
            item.Header = opString;
            item.Click += Item_Click;
            TreeContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Both branches act on currentModel, which the right-click command only shows a menu for
        /// when it is a non-channel group.
        /// </summary>
        private void Item_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            switch ((sender as MenuItem).Name)
            {
                case "DelGroup":
                    // A running group is stopped first so the close event is published before the
                    // group leaves the list.
                    if (currentModel.IsBegin)
                    {
                        StopPolling(currentModel);
                    }
                    PollingGroups.Remove(currentModel);
                    break;
                case "OperateGroup":
                    {
                        // An empty group returns here, before the save at the end, so nothing is
                        // toggled or persisted.
                        if (currentModel.Childs.Count == 0)
                            return;

                        if (currentModel.IsBegin)
                        {
                            StopPolling(currentModel);
                        }
                        else
                        {
                            StartPolling(currentModel);
                        }

                        break;
                    }
            }
            // Runs after a delete or a toggle so the new list or IsBegin state is written to
            // settings.
            SettingManager.Save();
        }

        /// <summary>
        /// Publishes the open event first and then sets IsBegin; Item_Click passes currentModel, so
        /// target and currentModel are the same object here.
        /// </summary>
        private void StartPolling(PollingGroupModel target)
        {
            if(target == null) return;
            _eventAggregator.GetEvent<OpenPollingListEvent>().Publish(currentModel);
            currentModel.IsBegin = true;
        }

        /// <summary>
        /// Mirror of StartPolling: publishes the close event, then clears IsBegin.
        /// </summary>
        private void StopPolling(PollingGroupModel target)
        {
            if (target == null) return;
            _eventAggregator.GetEvent<ClosePollingListEvent>().Publish(currentModel);
            currentModel.IsBegin = false;
        }

        public ObservableCollection<PollingGroupModel> PollingGroups
        {
            get { return _pollingGroups; }
            // Assigned through ObservableBase.Set, so replacing the whole collection, as the load
            // and refresh handlers do, notifies the bound tree.
            set { Set(() => PollingGroups, ref _pollingGroups, value); }
        }

        public ContextMenu TreeContextMenu
        {
            get { return _treeContextMenu; }
            // Setting this to null, as the right-click command does for channels, leaves the tree
            // without a context menu.
            set { Set(() => TreeContextMenu, ref _treeContextMenu, value); }
        }

        public DelegateCommand<PollingGroupModel> GroupSelectedCommand { get; set; }

        public DelegateCommand MouseRightCmd { get; set; }

        public DelegateCommand LoadedCommand { get; set; }

        public DelegateCommand<PollingGroupModel> MouseDbClcikCommand { get; set; }

    }
}
