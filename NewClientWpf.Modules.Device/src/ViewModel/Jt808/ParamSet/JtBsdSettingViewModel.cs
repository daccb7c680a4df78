/*
 * Edits a device's BSD parameters, taken from a BsdJtParamResultModel query result. LoadParams
 * copies the result's BsdParams into CurrentData once and snapshots CurrentData into
 * _defaultConfig; OnRefresh copies that snapshot back. Saving fills a new BsdParamsModel from
 * CurrentData and sends it with the "setBsdProperties" command to one device or to several picked
 * devices.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using CommonServiceLocator;
    using NewClientWpf.Infrastructure;
    using NewClientWpf.Infrastructure.CommonStructs;
    using NewClientWpf.Infrastructure.Interfaces;
    using NewClientWpf.Model;
    using NewClientWpf.Model.JsonModel;
    using Model.Jt808;
    using NewClientWpf.PubStubEvents;
    using NewClientWpf.Util.Extensions;
    using Prism.Events;
    using NewClientWpf.Util;

    public class JtBsdSettingViewModel: JtParamSetBaseViewModel
    {
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private string _ushortMaxString;
        private string _devId;
        /// <summary>
        /// Snapshot of the loaded values; OnRefresh restores CurrentData from it.
        /// </summary>
        private JtBsdModel _defaultConfig;

        public JtBsdModel CurrentData { get; private set; }

        public JtBsdSettingViewModel()
        {
            _ushortMaxString = ushort.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtBsdModel();
            CurrentData = new JtBsdModel();

            InitDataSource();
        }

        private void InitDataSource()
        {
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                                                              {
                                                                  Message = message
                                                              });
        }

        /// <summary>
        /// Returns without changes if param is not a BsdJtParamResultModel, has no BsdParams, or
        /// was already loaded. DiffMemberClone fills CurrentData from the result before the
        /// snapshot is taken, so the snapshot holds the device's values.
        /// </summary>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            var tParam = param as BsdJtParamResultModel;
            if (tParam?.BsdParams == null || HasLoaded)
                return;

            HasLoaded = true;
            _devId = param.DevId;
            CurrentData.DiffMemberClone(tParam.BsdParams);
            _defaultConfig.MemberClone(CurrentData); 
        }

        /// <summary>
        /// Discards edits by copying the snapshot back; before LoadParams that snapshot is a
        /// freshly constructed model.
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// Saves only to the device from LoadParams; _devId is null before then.
        /// </summary>
        public override void OnSave()
        {
            SaveToDevice(new List<string>{_devId});
        }

        /// <summary>
        /// Opens the device picker with multi-select, showing only online devices, and passes
        /// SaveToMultiDevice as its callback.
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
                                                                       {
                                                                           IsSupportCheck = true,
                                                                           IsOnlyShowOnline = true,
                                                                           Callback = SaveToMultiDevice
                                                                       });
        }

        /// <summary>
        /// Each chosen node's NodeId is used as the device id.
        /// </summary>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        /// base.OnSave runs first; a null or empty list then resets IsBusy and sends nothing. Ids
        /// are joined with commas and the outer commas trimmed, so ["A","B"] gives "A,B".
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });
            var request = new SetDevParamRequestModel<BsdParamsModel>
                          {
                              Cmd = "setBsdProperties",
                              DevIds = devIds.ToString().Trim(','),
                              Params = new BsdParamsModel()
                          };
            // Params starts as a new BsdParamsModel and is filled from CurrentData through
            // DiffMemberClone, the same call LoadParams uses in the other direction.
            request.Params.DiffMemberClone(CurrentData);

            // Success needs a parseable reply with ErrorCode 0; on a 30000 ms timeout the
            // failure tip is shown and IsBusy is reset.
            _jt808NetService.WebSocketRequest(request, p =>
            {
                IsBusy = false;
                var resultModel = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (resultModel != null && resultModel.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
                }
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
