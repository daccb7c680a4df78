/*
 * Lets the user edit a device's audio/video stream and on-screen-display settings and write them
 * back to one or more devices. LoadParams copies the queried values into CurrentData once per
 * instance and then snapshots them into _defaultConfig, which OnRefresh copies back to undo edits.
 * OnSave targets the loaded device, while OnSaveToMultiDevice opens a device picker whose callback
 * supplies the targets. Both paths end in SaveToDevice, which builds one "setAvProperties" command
 * from CurrentData, sends it through the net service's WebSocketRequest and reports the outcome as
 * a tip. The constructor also builds the option lists for encoding mode and resolution.
 */
using System.Collections.Generic;
using System.Linq;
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
    public class Jt1076AvPropertiesViewModel : JtParamSetBaseViewModel
    {
        /// <summary>
        /// Both services are fetched from the global ServiceLocator in the constructor, so the
        /// locator has to be set up before this view model is created.
        /// </summary>
        private IJt808NetService _jt808NetService;
        private IEventAggregator _eventAggregator;
        private Jt1076AvPropertiesModel _defaultConfig; //保存下发设备的值用于回滚
        /// <summary>
        /// Stays null until LoadParams accepts a result, and OnSave uses it as its only target.
        /// </summary>
        private string _devId;
        /// <summary>
        /// Working copy that the view edits; SaveToDevice reads every value from here, never from
        /// _defaultConfig.
        /// </summary>
        public Jt1076AvPropertiesModel CurrentData { get; private set; } //当前值
        /// <summary>
        /// Built once in the constructor; each entry pairs a display name with a string code.
        /// </summary>
        public List<KeyValueModel> EncodingDataSource { get; private set; }
        public List<KeyValueModel> ResolutionDataSource { get; private set; }

        public Jt1076AvPropertiesViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new Jt1076AvPropertiesModel();
            CurrentData = new Jt1076AvPropertiesModel();
            InitDataSource();
        }

        /// <summary>
        /// Encoding names are looked up in resources through ResourceHelper.FindKey, while
        /// resolution names are fixed text; the codes run "0" to "2" and "0" to "6" in list order.
        /// </summary>
        private void InitDataSource()
        {
            //编码方式
            EncodingDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = ResourceHelper.FindKey("EncodingCbr"), Value = "0"}, // Cbr = 0,
                new KeyValueModel() {Name = ResourceHelper.FindKey("EncodingVbr"), Value = "1"}, // Vbr = 1,
                new KeyValueModel() {Name = ResourceHelper.FindKey("EncodingAbr"), Value = "2"}, // Abr = 2
            };

            //分辨率
            ResolutionDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel() {Name = "QCIF", Value = "0"},
                new KeyValueModel() {Name = "CIF", Value = "1"},
                new KeyValueModel() {Name = "WCIF", Value = "2"},
                new KeyValueModel() {Name = "D1", Value = "3"},
                new KeyValueModel() {Name = "WD1", Value = "4"},
                new KeyValueModel() {Name = "720P", Value = "5"},
                new KeyValueModel() {Name = "1080P", Value = "6"},
            };
        }

        /// <summary>
        ///     弹出提示框
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // The tip is not shown here but published as a ShowTipEvent, so it appears only if
            // some subscriber handles that event.
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        /// <summary>
        ///     解析数据
        /// </summary>
        /// <param name="param"></param>
        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Returns with nothing changed when the result has no audio/video properties or a load
            // already happened, so only the first usable result fills CurrentData and the snapshot
            // taken at the end of this method; later queries on the same instance are ignored.
            if (param?.Data.AvProperties == null || HasLoaded)
            {
                return;
            }
            HasLoaded = true;
            _devId = param.DevId;

            // The nested Osd values are flattened into CurrentData; SaveToDevice rebuilds the
            // nested AvOsdModel from them, mapping OsdDateTime back to DateTime.
            CurrentData.Channel = param.Data.AvProperties.Osd.Channel;
            CurrentData.DrivingTime = param.Data.AvProperties.Osd.DrivingTime;
            CurrentData.VssSpeed = param.Data.AvProperties.Osd.VssSpeed;
            CurrentData.GnssSpeed = param.Data.AvProperties.Osd.GnssSpeed;
            CurrentData.OsdDateTime = param.Data.AvProperties.Osd.DateTime;
            CurrentData.Plate = param.Data.AvProperties.Osd.Plate;
            CurrentData.Position = param.Data.AvProperties.Osd.Position;

            CurrentData.EnableSound = param.Data.AvProperties.EnableSound;

            // Real-time and stored stream settings are copied one to one, five values each, and
            // sent back under the same names.
            CurrentData.RealStreamBitRate = param.Data.AvProperties.RealStreamBitRate;
            CurrentData.RealStreamEncodingMode = param.Data.AvProperties.RealStreamEncodingMode;
            CurrentData.RealStreamFrameRate = param.Data.AvProperties.RealStreamFrameRate;
            CurrentData.RealStreamKeyFrameCount = param.Data.AvProperties.RealStreamKeyFrameCount;
            CurrentData.RealStreamResolution = param.Data.AvProperties.RealStreamResolution;

            CurrentData.StoredStreamBitRate = param.Data.AvProperties.StoredStreamBitRate;
            CurrentData.StoredStreamEncodingMode = param.Data.AvProperties.StoredStreamEncodingMode;
            CurrentData.StoredStreamFrameRate = param.Data.AvProperties.StoredStreamFrameRate;
            CurrentData.StoredStreamKeyFrameCount = param.Data.AvProperties.StoredStreamKeyFrameCount;
            CurrentData.StoredStreamResolution = param.Data.AvProperties.StoredStreamResolution;
            //保存数据
            _defaultConfig.MemberClone(CurrentData);
        }

        /// <summary>
        ///     刷新当前数据
        /// </summary>
        public override void OnRefresh()
        {
            // Discards unsaved edits by copying the load-time snapshot back into CurrentData, the
            // reverse of the MemberClone call at the end of LoadParams.
            CurrentData.MemberClone(_defaultConfig);
        }

        /// <summary>
        ///     保存到一个设备
        /// </summary>
        public override void OnSave()
        {
            // A single-device save targets the device whose parameters were loaded.
            SaveToDevice(new List<string>() { _devId });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        public override void OnSaveToMultiDevice()
        {
            // The picker is opened through an event and the save happens later, when it calls
            // SaveToMultiDevice with the chosen nodes; the flags ask for checkable, online-only
            // nodes.
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            });
        }

        /// <summary>
        ///     保存到多个设备
        /// </summary>
        /// <param name="devices"></param>
        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // Each node's NodeId is used as the device ID in the command.
            var devs = devices.Select(d => d.NodeId).ToList();
            SaveToDevice(devs);
        }

        /// <summary>
        ///     保存到设备
        /// </summary>
        /// <param name="devs"></param>
        private void SaveToDevice(List<string> devs)
        {
            // base.OnSave runs before the empty check; with no target, IsBusy is cleared and
            // nothing is sent.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }
            //设备ID
            var devIds = new System.Text.StringBuilder();
            // IDs are joined with a trailing comma that Trim(',') then removes: {"A1","B2"}
            // becomes "A1,B2," and then "A1,B2".
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            // A single command carries every target, so all devices receive the same values, taken
            // from CurrentData at the moment of sending.
            var cmd = new SetDevParamRequestModel<AvPropertiesModel>
            {
                Cmd = "setAvProperties",
                DevIds = devIds.ToString().Trim(','),
                Params = new AvPropertiesModel
                {
                    EnableSound = CurrentData.EnableSound,
                    RealStreamBitRate = CurrentData.RealStreamBitRate,
                    RealStreamEncodingMode = CurrentData.RealStreamEncodingMode,
                    RealStreamFrameRate = CurrentData.RealStreamFrameRate,
                    RealStreamKeyFrameCount = CurrentData.RealStreamKeyFrameCount,
                    RealStreamResolution = CurrentData.RealStreamResolution,
                    StoredStreamBitRate = CurrentData.StoredStreamBitRate,
                    StoredStreamEncodingMode = CurrentData.StoredStreamEncodingMode,
                    StoredStreamFrameRate = CurrentData.StoredStreamFrameRate,
                    StoredStreamKeyFrameCount = CurrentData.StoredStreamKeyFrameCount,
                    StoredStreamResolution = CurrentData.StoredStreamResolution,
                    Osd = new AvOsdModel
                    {
                        Channel = CurrentData.Channel,
                        DrivingTime = CurrentData.DrivingTime,
                        VssSpeed = CurrentData.VssSpeed,
                        GnssSpeed = CurrentData.GnssSpeed,
                        DateTime = CurrentData.OsdDateTime,
                        Plate = CurrentData.Plate,
                        Position = CurrentData.Position
                    }
                }
            };

            // The reply is a CommonResultModel; only ErrorCode 0 counts as success, and an
            // unparsable reply counts as failure. The last argument is a 30000 ms timeout. The
            // timeout callback clears IsBusy and shows a tip.
            _jt808NetService.WebSocketRequest(cmd, p =>
            {
                // IsBusy is cleared before the reply is examined, so the view leaves its busy
                // state whichever tip follows.
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30000);
        }
    }
}
