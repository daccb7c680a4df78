/*
 * Edits tire-pressure monitoring settings for JT808 devices and sends them with the
 * "setTpmsProperties" command. LoadParams accepts only a TpmsJtParamResultModel. It copies its
 * TpmsParams into CurrentData and then calls MemberClone on _defaultConfig with CurrentData, which
 * OnRefresh reverses. Saves go through SaveToDevice, either for the loaded device id or for node
 * ids returned by the device picker. The reply is reported as a success or failure tip.
 */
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
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    /// <summary>
    /// 胎压监测设置
    /// </summary>
    public class JtTpmsSettingViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// 808
        /// </summary>
        private IJt808NetService _jt808NetService;

        /// <summary>
        /// 事件
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// ushort最大
        /// </summary>
        private string _ushortMaxString;
        /// <summary>
        /// 设备id，单个设置时使用
        /// </summary>
        private string _devId;

        /// <summary>
        /// 默认参数
        /// </summary>
        private readonly JtTpmsModel _defaultConfig;

        /// <summary>
        /// 当前参数
        /// </summary>
        public JtTpmsModel CurrentData { get; private set; }

        /// <summary>
        /// 单位数据源
        /// </summary>
        public List<KeyValueModel> UnitDataSource { get; private set; }

        public JtTpmsSettingViewModel()
        {
            // Cached as "65535" so the unit list can use it as the value of the entry labelled by
            // the Jt808NotModified key.
            _ushortMaxString = ushort.MaxValue.ToString();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _defaultConfig = new JtTpmsModel();
            CurrentData = new JtTpmsModel();
            InitDataSource();
        }

        /// <summary>
        /// 初始化数据源
        /// </summary>
        private void InitDataSource()
        {
            // Unit values are "0" to "3" in list order. The last entry uses 65535 rather than the
            // next index, so it sits outside the numbered sequence.
            UnitDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808TpmsUnitKgcm2"), Value = 0.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808TpmsUnitBar"), Value = 1.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808TpmsUnitKpa"), Value = 2.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808TpmsUnitPsi"), Value = 3.ToString()},
                new KeyValueModel(){ Name = ResourceHelper.FindKey("Jt808NotModified"), Value = _ushortMaxString },

            };
        }


        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message">提示信息</param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="param">参数</param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            // A result of another type, or null, becomes null here. The method then returns
            // without setting HasLoaded, so a later matching result can still load.
            var tpmsParamResult = param as TpmsJtParamResultModel;
            if (tpmsParamResult?.TpmsParams == null || HasLoaded) return;
            HasLoaded = true;
            _devId = param.DevId;
            // CurrentData is filled from the received params with DiffMemberClone. The snapshot
            // and the restore in OnRefresh use MemberClone between two JtTpmsModel instances.
            CurrentData.DiffMemberClone(tpmsParamResult.TpmsParams);
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        /// 恢复默认
        /// </summary>
        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public override void OnSave()
        {
            // If LoadParams has not yet accepted a result, _devId is null and the list holds that
            // single null entry.
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        /// 保存到一组设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        /// 保存到一组设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // The selection arrives through the ShowSelectDeviceEvent callback, and only each
            // node's NodeId is forwarded.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false; return;
            }
            // Ids are comma-joined and trimmed. For example, ["A"] becomes "A," and then "A".
            var devIds = new StringBuilder();
            devs.ForEach(dev => { devIds.Append(dev + ","); });
            var rt = new SetDevParamRequestModel<TpmsParamsModel>()
            {
                Cmd = "setTpmsProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new TpmsParamsModel()
            };
            // The request params start as a new TpmsParamsModel and are then filled from
            // CurrentData with DiffMemberClone, rather than assigned field by field.
            rt.Params.DiffMemberClone(CurrentData);
            // Only a parsed reply with ErrorCode 0 counts as success. IsBusy is cleared when a
            // reply arrives or the request fails.
            _jt808NetService.WebSocketRequest(rt, p =>
            {
                IsBusy = false; // 收到响应，修改限制标识
                var json = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (json != null && json.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("SaveSuccess")); return;
                }
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () =>
            {
                IsBusy = false;
                ShowTip(ResourceHelper.FindKey("SaveFailed"));
            });
        }
    }
}
