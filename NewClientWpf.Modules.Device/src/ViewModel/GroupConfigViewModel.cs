/*
 * Backs a dialog that edits the current user's polling groups. Nodes are checked in a vehicle tree
 * and copied as entries into the selected group; a selected entry can be removed again. Selecting
 * a row in the group list decides whether the group target or the entry to remove is set.
 * GoGroupCmd reads the group target and ReturnGroupCmd reads the entry to remove. Closing the
 * dialog saves settings and publishes RefreshPollingListEvent with 0.
 */
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class GroupConfigViewModel : ObservableBase
    {
        NewClientWpf.Service.TalkBackNetService _talkbackService;
        /// <summary>
        /// When true, a checked device adds one entry per channel. When false, it adds a single
        /// entry for the vehicle.
        /// </summary>
        bool ShowChannel = true;
        /// <summary>
        /// Only one of these two is non-null at a time. OnGroupNodeSelected sets one and clears the
        /// other, so adding needs a group row selected and removing needs an entry row selected.
        /// </summary>
        PollingGroupModel currentNode;
        PollingGroupModel currentGroup;
        #region Construct
        public GroupConfigViewModel(bool showChannel)
        {
            ShowChannel = showChannel;
            Init(showChannel);
            InitCmd();
            _talkbackService = CommonServiceLocator.ServiceLocator.Current.GetInstance<NewClientWpf.Service.TalkBackNetService>();
        }

        private void Init(bool showChannel)
        {
            //event aggregator
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();


            DeviceDataContext = new NewClientWpf.Controls.VehicleTreeViewModel();
            DeviceDataContext.IsSupportSearch = true;
            DeviceDataContext.IsSupportCheck = true;
            DeviceDataContext.ShowChannels = showChannel;
            DeviceDataContext.SelectBothDeviceAndChannel = true;


            // Groups are loaded by the current user's name, and the commands below edit these
            // objects in place.
            GroupData = SettingManager.GetPollingGroupByUserName(UserHelper.Instance.CurrentUser.UserName);
        }

        private void InitCmd()
        {
            VehicleNodeSelectedCommand = new DelegateCommand<PollingGroupModel>(OnGroupNodeSelected);
            GoGroupCmd = new DelegateCommand(() =>
            {
                // Check writes the reason to TipMsg, so an invalid attempt changes nothing except
                // the message.
                bool valid = Check();
                if (!valid)
                {
                    return;
                }
                PollingGroupModel deviceModel = null;
                foreach (var node in DeviceDataContext.SelectedNodes)
                {
                    // A group node ends the whole command, not just this iteration. Nodes before
                    // it were already added and unchecked; nodes after it are left untouched.
                    if (node.NodeType == DeviceNodeType.ChildGroup || node.NodeType == DeviceNodeType.Group)
                    {
                        //ignore group adding
                        return;
                    }
                    // Processed nodes are unchecked so the same selection is not added again on
                    // the next click.
                    node.IsChecked = false;
                    var deviceInfo = DeviceManager.Instance.GetDevice(node.NodeId);
                    if (node.NodeType == DeviceNodeType.Device)
                    {
                        if (ShowChannel)
                        {
                            foreach (var child in node.ChildNodes.OfType<ChannelNode>())
                            {
                                deviceModel = new PollingGroupModel();
                                deviceModel.Text = deviceInfo.VechileNo + " - " + child.NodeName;
                                // Duplicates are detected by display text only. For example,
                                // vehicle A123 with channel CH1 gives "A123 - CH1", which is
                                // skipped if the group already holds that text, even when a device
                                // and its own channel are both checked.
                                if (!currentGroup.Childs.Any(c => c.Text.Equals(deviceModel.Text)))
                                {
                                    deviceModel.GroupText = currentGroup.Text;
                                    deviceModel.DevID = child.ParentNode.NodeId;
                                    deviceModel.ChannelID = child.ChannelIndex;
                                    deviceModel.IsChannel = true;
                                    deviceModel.Icon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Common/chn_normal.bmp";
                                    currentGroup.Childs.Add(deviceModel);
                                }
                            }
                        }
                        else
                        {
                            deviceModel = new PollingGroupModel();
                            deviceModel.Text = deviceInfo.VechileNo ?? "";
                            if (!currentGroup.Childs.Any(c => c.Text.Equals(deviceModel.Text)))
                            {
                                deviceModel.GroupText = currentGroup.Text;
                                deviceModel.DevID = deviceInfo.VechileNo;
                                // Device entries are also marked IsChannel, so selecting one in
                                // the group list sets currentNode and makes it removable rather
                                // than treating it as a group.
                                deviceModel.IsChannel = true;
                                // IOnline 0 picks the offline bitmap and any other value picks the
                                // online one. For example, VehicleIcon "bus" gives
                                // Map/bus_offline.bmp.
                                if (deviceInfo.IOnline == 0)
                                {
                                    deviceModel.Icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp", deviceInfo.VehicleIcon);
                                }
                                else
                                {
                                    deviceModel.Icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp", deviceInfo.VehicleIcon);
                                }
                                currentGroup.Childs.Add(deviceModel);
                            }
                        }
                    }
                    else if (node.NodeType == DeviceNodeType.Channel)
                    {
                        deviceModel = new PollingGroupModel();
                        deviceModel.Text = deviceInfo.VechileNo + " - " + node.NodeName;
                        if (!currentGroup.Childs.Any(c => c.Text.Equals(deviceModel.Text)))
                        {
                            deviceModel.GroupText = currentGroup.Text;
                            deviceModel.DevID = node.ParentNode.NodeId;
                            deviceModel.ChannelID = (node as ChannelNode).ChannelIndex;
                            deviceModel.IsChannel = true;
                            deviceModel.Icon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Common/chn_normal.bmp";
                            currentGroup.Childs.Add(deviceModel);
                        }
                    }
                }
            });
            ReturnGroupCmd = new DelegateCommand(() =>
            {
                if (!CheckRemove())
                {
                    return;
                }
                RemoveNodeModel();
            });
            ClosedCommand = new DelegateCommand(() =>
            {
                SettingManager.Save();
                _eventAggregator.GetEvent<RefreshPollingListEvent>().Publish(0);
            });

        }

        /// <summary>
        /// The entry is looked up again by group text and entry text, so a currentNode whose group
        /// or text no longer matches anything is silently ignored.
        /// </summary>
        private void RemoveNodeModel()
        {
            var node = new PollingGroupModel();
            var groupNode = GroupData.FirstOrDefault(x => x.Text.Equals(currentNode.GroupText));
            var deviceNode = groupNode?.Childs.FirstOrDefault(x => x.Text.Equals(currentNode.Text));
            if (deviceNode == null)
            {
                return;
            }
            // The count is taken before removal. If the entry was its group's only child, nothing
            // is left to select afterwards.
            bool restEach = groupNode.Childs.Count > 1;
            var index = groupNode.Childs.IndexOf(deviceNode);
            groupNode.Childs.Remove(deviceNode);
            if (!restEach)
            {
                return;
            }
            // The neighbor keeps the removed entry's position, clamped to the new end. For
            // example, removing index 2 of 3 leaves 2 items, so index 1 is selected.
            if (index >= groupNode.Childs.Count)
            {
                index = groupNode.Childs.Count - 1;
            }
            node = groupNode.Childs[index];
            _eventAggregator.GetEvent<GroupConfigSelectEvent>().Publish(node);
        }

        private void OnGroupNodeSelected(PollingGroupModel node)
        {
            if (node.IsChannel == true)
            {
                currentNode = node;
                currentGroup = null;
                return;
            }
            currentNode = null;
            currentGroup = node;
        }
        private bool Check()
        {
            bool flag = true;
            // With a null DeviceDataContext the comparison yields false, so this test passes.
            if (DeviceDataContext?.SelectedNodes.Count == 0)
            {
                TipMsg = ResourceHelper.FindKey("PollingGoupSelChannel");
                flag = false;
            }

            // Both tests always run. When both fail, this later message overwrites the first.
            if (currentGroup == null)
            {
                TipMsg = ResourceHelper.FindKey("PollingGoupSel");
                flag = false;
            }

            if (flag)
            {
                TipMsg = "";
            }
            return flag;
        }

        private bool CheckRemove()
        {
            bool flag = true;
            if (currentNode == null)
            {
                TipMsg = ResourceHelper.FindKey("PollingGoupSelChannel");
                flag = false;
            }
            else
            {
                // A valid selection clears any earlier message.
                TipMsg = "";
            }
            return flag;
        }
        #endregion

        #region Properities
        public VehicleTreeViewModel DeviceDataContext { get; set; }
        public ObservableCollection<NewClientWpf.Model.PollingGroupModel> GroupData  //自动轮询
        {
            get; set;

        }

        string _tipMsg;
        public string TipMsg
        {
            get { return _tipMsg; }
            set
            {
                Set(() => TipMsg, ref _tipMsg, value);
            }
        }

        public DelegateCommand GoGroupCmd { get; set; }
        public DelegateCommand ReturnGroupCmd { get; set; }


        public ICommand VehicleNodeSelectedCommand { get; private set; }
        public ICommand ClosedCommand { get; private set; }
        #endregion

        private IEventAggregator _eventAggregator;
    }
}
