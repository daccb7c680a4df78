/*
 * Shows a device's SmartVideoParams for viewing and resetting but refuses to save them. LoadParams
 * fills CurrentData once and snapshots it into _defaultConfig, and OnRefresh copies the snapshot
 * back. Both save entry points only publish the CanNotSaveParams tip and never contact a device.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using CommonServiceLocator;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtYueSmartVideoSettingViewModel:JtParamSetBaseViewModel
    {
        public JtYueSmartVideoModel CurrentData { get; }

        private readonly string _byteMaxString;
        private readonly IEventAggregator _eventAggregator;
        private IJt808NetService _jt808NetService;
        private string _devId;
        private readonly JtYueSmartVideoModel _defaultConfig;

        public JtYueSmartVideoSettingViewModel()
        {
            _byteMaxString = byte.MaxValue.ToString();

            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new JtYueSmartVideoModel();

            // CurrentData is get-only, so this one instance is refilled in place rather than
            // replaced.
            CurrentData = new JtYueSmartVideoModel();
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        public override void LoadParams(QueryJtParamResultModel param)
        {
            var query = param as SmartVideoJtParamResultModel;
            // A result of another type, one lacking SmartVideoParams, or a call after HasLoaded is
            // set leaves CurrentData unchanged.
            if (query?.SmartVideoParams == null || HasLoaded)
                return;
            HasLoaded = true;

            _devId = param.DevId;
            CurrentData.DiffMemberClone(query.SmartVideoParams);
            // The snapshot follows the copy, so it holds the values as first loaded.
            _defaultConfig.MemberClone(CurrentData);
        }

        public override void OnRefresh()
        {
            // Discards edits by restoring the first-loaded values.
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSave()
        {
            // No request is built here, so edits made in the view never reach the device.
            ShowTip(ResourceHelper.FindKey("CanNotSaveParams"));
        }

        public override void OnSaveToMultiDevice()
        {
            ShowTip(ResourceHelper.FindKey("CanNotSaveParams"));
        }
    }
}
