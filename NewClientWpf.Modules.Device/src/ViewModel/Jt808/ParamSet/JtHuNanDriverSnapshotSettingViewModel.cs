/*
 * Backs the driver-snapshot parameter page. LoadParams fills CurrentData once from the device
 * reply and keeps a copy in _defaultConfig that OnRefresh restores, and both save paths end in
 * SaveToDevice. SaveToDevice places the edited values under the DriverSnapshot member of a
 * SetHuNanDriverSnapshotParamsModel and sends them as a commonSetJT808Properties request to one or
 * more comma-joined device ids. A reply or the timeout then clears IsBusy and publishes a tip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtHuNanDriverSnapshotSettingViewModel : JtParamSetBaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        private string _devId;
        private readonly string _byteMaxString = System.Byte.MaxValue.ToString();

        private readonly JtHuNanDriverSnapshotModel _defaultConfig;
        public JtHuNanDriverSnapshotModel CurrentData { get; private set; }

        public List<KeyValueModel> EnableDataSource { get; set; }

        public JtHuNanDriverSnapshotSettingViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            _defaultConfig = new JtHuNanDriverSnapshotModel();

            CurrentData = new JtHuNanDriverSnapshotModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
            // Offers two choices, Enable with value "1" listed before Disable with value "0".
            // Unlike the ADAS page's lists, there is no "255" entry.
            EnableDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Enable"), Value = "1"},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Disable"), Value = "0"}
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // The id is stored before the type and HasLoaded checks, so every call sets the target
            // of OnSave, even one whose parameters are ignored.
            _devId = param.DevId;
            if (!(param is HuNanDriverSnapshotJtParamResultModel driverSnapshotParam) || driverSnapshotParam.DriverSnapshotParams == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;

            // Takes the snapshot from CurrentData after it is filled, so OnRefresh returns to the
            // values as first loaded. Later replies are skipped by the HasLoaded check.
            CurrentData.DiffMemberClone(driverSnapshotParam.DriverSnapshotParams);

            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            SaveToDevice(new List<string> { _devId });
        }

        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam {IsSupportCheck = true, IsOnlyShowOnline = true, Callback = SaveToMultiDevice});
        }

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each selected node contributes its NodeId. An empty selection stops at the
            // empty-list check below.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();

            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            // Joins the ids with commas and trims the trailing one, e.g. ["A","B"] gives "A,B".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var jsonModel = new SetDevParamRequestModel<SetHuNanDriverSnapshotParamsModel>
            {
                Cmd = "commonSetJT808Properties",
                DevIds = devIds.ToString().Trim(','),
                Params = new SetHuNanDriverSnapshotParamsModel()
            };
            // Relies on the new params model exposing a non-null DriverSnapshot member. The values
            // sit one level down here, rather than directly in Params as in the ADAS and
            // driver-comparison saves.
            jsonModel.Params.DriverSnapshot.DiffMemberClone(CurrentData);

            _jt808NetService.WebSocketRequest(jsonModel, param =>
            {
                IsBusy = false;

                // Counts the save as a success only when the reply deserializes and ErrorCode is
                // 0. A null result or any nonzero code shows the failure tip.
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(param);
                if (result != null && result.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () =>
            {
                // The 30000 ms timeout path clears IsBusy and shows failure.
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, 30000);
        }
    }
}
