/*
 * Backs a dialog that either creates a talk-back group or adds devices to or removes them from an
 * existing group, depending on the OperatorTalkBackGroup value passed in. The constructor sets the
 * title and whether the name can be edited, then builds a checkable vehicle tree that hides the
 * ids given in devId. Sure checks the name and the selection, then publishes AddTalkBackGroupEvent
 * or EditTalkBackGroupEvent. Closing the dialog and showing tips are also done only by publishing
 * events on the Prism event aggregator, so the hosting window must listen for them.
 */
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Service;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class AddTalkBackGroupViewModel : ObservableBase
    {

        #region 字段
        /// <summary>
        /// Resolved from the service locator in Init, which the constructor calls before the
        /// commands exist, so every command handler can publish through it.
        /// </summary>
        IEventAggregator _eventAggregator;
        private TalkBackNetService _talkbackService;
        #endregion

        #region 属性

        /// <summary>
        /// 是否能修改组名
        /// </summary>
        bool _EnableEditName;
        public bool EnableEditName
        {
            get { return _EnableEditName; }
            set { Set(() => EnableEditName, ref _EnableEditName, value); }
        }

        string _Title;
        public string Title
        {
            get { return _Title; }
            set { Set(() => Title, ref _Title, value); }
        }

        string _Name;
        /// <summary>
        /// 对讲组名
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { Set(() => Name, ref _Name, value); }
        }

        /// <summary>
        /// 对讲组Id
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 逗号分割的车辆Id
        /// </summary>
        /// <value>The dev ids.</value>
        public string DevIds { get; set; }

        /// <summary>
        /// Sure reads this tree's SelectedNodes as the device list of the group.
        /// </summary>
        public VehicleTreeViewModel DeviceDataContext { get; set; }

        private OperatorTalkBackGroup CurrOperatorTalkBackGroup;

        public DelegateCommand SureCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand LoadedCommand { get; set; }

        #endregion

        #region 构造

        /// <summary>
        /// devId holds one id or a comma-separated list; Contains is called on it directly, so it
        /// must not be null.
        /// </summary>
        public AddTalkBackGroupViewModel(OperatorTalkBackGroup operatorTalkBackGroup, string devId)
        {
            CurrOperatorTalkBackGroup = operatorTalkBackGroup;

            List<string> devList = new List<string>();

            // Split keeps empty pieces, so "a,,b" yields three entries and one of them is empty;
            // an id without a comma becomes a one-item list.
            if (devId.Contains(","))
            {
                devList = devId.Split(',').ToList();
            }
            else
            {
                devList.Add(devId);
            }
            // A mode other than AddDev, DeleteDev or Add leaves Title null and EnableEditName
            // false.
            if (operatorTalkBackGroup == OperatorTalkBackGroup.AddDev)
            {
                Title = ResourceHelper.FindKey("TalkBack_AddDevice");
                EnableEditName = false;
            }
            else if (operatorTalkBackGroup == OperatorTalkBackGroup.DeleteDev)
            {
                Title = ResourceHelper.FindKey("TalkBack_RemoveGroupDev");
                EnableEditName = false;
            }
            else if (operatorTalkBackGroup == OperatorTalkBackGroup.Add)
            {
                Title = ResourceHelper.FindKey("TalkBack_AddGroup");
                EnableEditName = true;
            }
            Init();
            // The ids from devId are handed to the tree as LsHideVehicle.
            DeviceDataContext = new VehicleTreeViewModel { IsSupportCheck = true, ShowChannels = false, FilterDevType = -1, LsHideVehicle = devList };
        }

        #endregion

        private void OnLoad()
        {
        }

        #region 方法
        private void Init()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            SureCommand = new DelegateCommand(Sure);
            CloseCommand = new DelegateCommand(Close);
            LoadedCommand = new DelegateCommand(OnLoad);
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void Sure()
        {
            // Name is required in every mode, including AddDev and DeleteDev where it cannot be
            // edited, so for those modes the caller must set Name and GroupId beforehand.
            if (string.IsNullOrEmpty(Name))
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_GroupNameNotNull"));
                return;
            }
            // Only an empty list stops here. If SelectedNodes is null, Count evaluates to null,
            // the comparison is false and the method goes on.
            if (DeviceDataContext.SelectedNodes?.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("TalkBack_NoDeviceSelected"));
                return;
            }

            // In Add mode only the new group is published. The two edit modes also publish the
            // close event right after.
            if (CurrOperatorTalkBackGroup == OperatorTalkBackGroup.Add)
            {
                _eventAggregator.GetEvent<AddTalkBackGroupEvent>().Publish(new TalkBackGroupModel()
                {
                    GroupName = Name,
                    LsDev = DeviceDataContext.SelectedNodes,

                });
            }
            else if (CurrOperatorTalkBackGroup == OperatorTalkBackGroup.AddDev || CurrOperatorTalkBackGroup == OperatorTalkBackGroup.DeleteDev)
            {
                _eventAggregator.GetEvent<EditTalkBackGroupEvent>().Publish(new TalkBackGroupModel()
                {
                    GroupName = Name,
                    GroupId = GroupId,
                    LsDev = DeviceDataContext.SelectedNodes,
                    IsAddDev = CurrOperatorTalkBackGroup == OperatorTalkBackGroup.AddDev
                });
                // The close payload is (int)OperatorTalkBackGroup.Add in every mode, the same
                // value Close sends.
                _eventAggregator.GetEvent<CloseAddTalkBackGroupEvent>().Publish((int)OperatorTalkBackGroup.Add);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {
            _eventAggregator.GetEvent<CloseAddTalkBackGroupEvent>().Publish((int)OperatorTalkBackGroup.Add);
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // The tip is shown by whatever handles ShowTipEvent; this view model supplies only the
            // text.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        #endregion
    }

}
