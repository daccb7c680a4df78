/*
 * Holds the editable terminal settings of one JT808 device, covering province, city, plate and
 * MAC, network answer timeouts and retry counts, GNSS settings and CAN collection settings, and
 * supplies the option lists the view binds to. LoadParams fills CurrentData once from the query
 * result, unpacking a 64-bit single-CAN value into five fields, and copies the result into
 * _defaultConfig, which OnRefresh restores. Saving to the loaded device, or to online devices
 * picked through ShowSelectDeviceEvent, goes through SaveToJt2019Device. That method packs the
 * five CAN fields back into one value and sends a setParam request over the websocket service.
 * Outcomes are shown as tips published through the event aggregator.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.ParamSet
{
    public class JtDeviceInfoViewModel : JtParamSetBaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// Id of the device whose result was loaded; it stays empty until LoadParams runs, and the
        /// save compares its targets with it to decide whether plate number and MAC are sent.
        /// </summary>
        private string _devId = string.Empty;
        /// <summary>
        /// Snapshot of CurrentData taken at the end of LoadParams; OnRefresh copies it back to undo
        /// edits.
        /// </summary>
        private readonly JtDevInfoModel _defaultConfig;

        #region property

        public List<KeyValueModel> VehicleColorDataSource { get; set; }

        public List<KeyValueModel> GnssBaudRateDataSource { get; private set; }


        public List<KeyValueModel> GnssDataOutputFreqDataSource { get; private set; }


        public List<KeyValueModel> GnssDataUploadModeDataSource { get; private set; }

        public List<KeyValueModel> FrameTypeDataSource { get; private set; }

        public List<KeyValueModel> DataCollectTypeDataSource { get; private set; }

        public List<KeyValueModel> CanChnDataSource { get; private set; }


        public JtDevInfoModel CurrentData { get; }

        #endregion

        #region command

        /// <summary>
        /// Both commands take the bit number of GnssLocationMode counted from 1; a null parameter
        /// does nothing.
        /// </summary>
        public ICommand SetGnssLocateModeCommand { get; private set; }
        public ICommand ClearGnssLocateModeCommand { get; private set; }

        #endregion


        public JtDeviceInfoViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _defaultConfig = new JtDevInfoModel();
            CurrentData = new JtDevInfoModel();
            InitCommand();
            InitDataSource();
        }

        private void InitCommand()
        {
            SetGnssLocateModeCommand = new DelegateCommand<int?>(OnSetGnssLocateMode);
            ClearGnssLocateModeCommand = new DelegateCommand<int?>(OnClearGnssLocateMode);
        }

        private void InitDataSource()
        {
            // In every option list Name is the text shown and Value is a code held as a string;
            // the codes do not always follow list position, e.g. Other is 9 here.
            VehicleColorDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Blue"), Value = "1" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Yellow"), Value = "2" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Black"), Value = "3" },
                new KeyValueModel { Name = ResourceHelper.FindKey("White"), Value = "4" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Green"), Value = "5" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Red"), Value = "6" },
                new KeyValueModel { Name = ResourceHelper.FindKey("Other"), Value = "9" }
            };

            // The Value is an index, not the rate itself: the 115200 entry has Value 5.
            GnssBaudRateDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "4800", Value = 0.ToString() },
                new KeyValueModel { Name = "9600", Value = 1.ToString() },
                new KeyValueModel { Name = "19200", Value = 2.ToString() },
                new KeyValueModel { Name = "38400", Value = 3.ToString() },
                new KeyValueModel { Name = "57600", Value = 4.ToString() },
                new KeyValueModel { Name = "115200", Value = 5.ToString() }
            };

            GnssDataOutputFreqDataSource = new List<KeyValueModel>
            {
                new KeyValueModel {Name = "500ms", Value = 0.ToString()},
                new KeyValueModel {Name = "1000ms", Value = 1.ToString()},
                new KeyValueModel {Name = "2000ms", Value = 2.ToString()},
                new KeyValueModel {Name = "3000ms", Value = 3.ToString()},
                new KeyValueModel {Name = "4000ms", Value = 4.ToString()}
            };

            // The codes jump from 2 to 11, so they cannot be derived from an item's position in
            // the list.
            GnssDataUploadModeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeLocal"), Value = 0.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeTimeInterval"), Value = 1.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeDistanceInterval"), Value = 2.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeTimeSum"), Value = 11.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeDistanceSum"), Value =12.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoGnssDataUploadModeCountSum"), Value =13.ToString() }
            };

            FrameTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoCanFrameTypeStandard"), Value =0.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoCanFrameTypeExtend"), Value = 1.ToString() }
            };

            DataCollectTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoCanDataCollectTypeRaw"), Value = 0.ToString() },
                new KeyValueModel { Name = ResourceHelper.FindKey("Jt808DevInfoCanDataCollectTypeSum"), Value = 1.ToString() }
            };

            CanChnDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "CAN1", Value = 0.ToString() },
                new KeyValueModel { Name = "CAN2", Value = 1.ToString() }
            };
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        #region override function

        public override void LoadParams(QueryJtParamResultModel param)
        {
            // Only a null result or an earlier load stops the method; param.Data and its
            // Jt808ParamSetting are read below without checks, so they must be present.
            if (param == null || HasLoaded)
            {
                return;
            }

            HasLoaded = true;
            _devId = param.DevId;
            // IsNewJt2019 becomes true only for an AtsCar device; if DeviceManager does not know
            // the id, the flag keeps whatever value it had.
            var device = DeviceManager.Instance.GetDevice(_devId);
            if (device != null)
            {
                IsNewJt2019 = device.DevType == (int)DevTypes.AtsCar;
            }
            CurrentData.ProvinceId = param.Data.Jt808ParamSetting.ProvinceId;
            CurrentData.CityId = param.Data.Jt808ParamSetting.CityId;
            // The MAC arrives as hex and is turned into display form with HexToMac; the save turns
            // it back with MacToHex.
            CurrentData.Mac = param.Data.Jt808ParamSetting.Mac.HexToMac();
            CurrentData.PlateNumber = param.Data.Jt808ParamSetting.PlateNumber;
            CurrentData.PlateColor = param.Data.Jt808ParamSetting.PlateColor;
            CurrentData.TcpAnswerTimeout = param.Data.Jt808ParamSetting.TcpAnswerTimeout;
            CurrentData.TcpRepeatCount = param.Data.Jt808ParamSetting.TcpRepeatCount;
            CurrentData.UdpAnswerTimeout = param.Data.Jt808ParamSetting.UdpAnswerTimeout;
            CurrentData.UdpRepeatCount = param.Data.Jt808ParamSetting.UdpRepeatCount;
            CurrentData.SmsAnswerTimeout = param.Data.Jt808ParamSetting.SmsAnswerTimeout;
            CurrentData.SmsRepeatCount = param.Data.Jt808ParamSetting.SmsRepeatCount;
            CurrentData.HeartBeat = param.Data.Jt808ParamSetting.HeartBeat;

            CurrentData.GnssBaudRate = param.Data.Jt808ParamSetting.GnssBaudRate;
            CurrentData.GnssCollectionFrequency = param.Data.Jt808ParamSetting.GnssCollectionFrequency;
            CurrentData.GnssLocationDataUploadSet = param.Data.Jt808ParamSetting.GnssLocationDataUploadSet;
            CurrentData.GnssLocationMode = param.Data.Jt808ParamSetting.GnssLocationMode;
            CurrentData.GnssLocationDataUploadWay = param.Data.Jt808ParamSetting.GnssLocationDataUploadWay;
            CurrentData.GnssOutputFrequency = param.Data.Jt808ParamSetting.GnssOutputFrequency;

            CurrentData.CanChn1CollectionTimeSpan = param.Data.Jt808ParamSetting.CanChn1CollectionTimeSpan;
            CurrentData.CanChn1UploadTimeSpan = param.Data.Jt808ParamSetting.CanChn1UploadTimeSpan;
            CurrentData.CanChn2CollectionTimeSpan = param.Data.Jt808ParamSetting.CanChn2CollectionTimeSpan;
            CurrentData.CanChn2UploadTimeSpan = param.Data.Jt808ParamSetting.CanChn2UploadTimeSpan;

            // CanSingleCollectionSet packs five fields: bits 63 to 32 hold the interval, bit 31
            // the channel, bit 30 the frame type, bit 29 the collect type and bits 28 to 0 the CAN
            // id. For example, 0x64A0000123 gives interval 100, channel 1, frame type 0, collect
            // type 1 and id 0x123.
            CurrentData.CanSingleCollectInterval = (long)param.Data.Jt808ParamSetting.CanSingleCollectionSet >> 32;
            CurrentData.CanSingleCanChn = (long)param.Data.Jt808ParamSetting.CanSingleCollectionSet >> 31 & 0b1;
            CurrentData.CanSingleFrameType = (long)param.Data.Jt808ParamSetting.CanSingleCollectionSet >> 30 & 0b1;
            CurrentData.CanSingleDataCollectType = (long)param.Data.Jt808ParamSetting.CanSingleCollectionSet >> 29 & 0b1;
            // The mask has 29 one bits, so only bits 0 to 28 are kept as the CAN id.
            CurrentData.CanSingleCanId = (long)param.Data.Jt808ParamSetting.CanSingleCollectionSet & 0b0001_1111_1111_1111_1111_1111_1111_1111;

            // Snapshot is taken after every field is set, so OnRefresh returns to the loaded
            // state, including the unpacked CAN fields.
            _defaultConfig.MemberClone(CurrentData);
        }

        #endregion

        #region commands function

        private void OnSetGnssLocateMode(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            // The parameter counts from 1, so a parameter of 1 sets bit 0 of GnssLocationMode.
            CurrentData.GnssLocationMode = BitHelper.BitSet(bitIndex.Value - 1, CurrentData.GnssLocationMode);
        }

        private void OnClearGnssLocateMode(int? bitIndex)
        {
            if (!bitIndex.HasValue)
                return;
            // Same numbering as the set command: a parameter of 3 clears bit 2.
            CurrentData.GnssLocationMode = BitHelper.BitClear(bitIndex.Value - 1, CurrentData.GnssLocationMode);
        }

        public override void OnSave()
        {
            // A single-device save also uses the 2019 path, so the GNSS and CAN fields are sent
            // together with the basic ones.
            var devs = new List<string> { _devId };
            SaveToJt2019Device(devs);
        }

        public override void OnRefresh()
        {
            CurrentData.MemberClone(_defaultConfig);
        }

        public override void OnSaveToMultiDevice()
        {
            // The selector offers check boxes and lists only online devices; the chosen nodes come
            // back through SaveToMultiDevice.
            var para = new ShowSelectDeviceEventParam
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                Callback = SaveToMultiDevice
            };
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(para);
        }

        #endregion

        private void SaveToMultiDevice(List<DeviceNode> devices)
        {
            // NodeId of each chosen node is used as the device id; the list may include the loaded
            // device.
            var list = devices.Select(d => d.NodeId).ToList();
            SaveToJt2019Device(list);
        }

        /// <summary>
        /// Builds a setParam request holding only the identity and network fields, with no GNSS or
        /// CAN values, and the MAC converted back to hex.
        /// </summary>
        private void SaveToDevice(List<string> devs)
        {
            base.OnSave();
            // With no targets the busy state is cleared and nothing is sent.
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            // Ids are joined with commas and the trailing comma is trimmed when the request is
            // built.
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            var resultmodel = new SetDevParamRequestModel<DevInfoParamModel>
            {
                Cmd = "setParam",
                DevIds = (devIds.ToString()).Trim(','),
                Params = new DevInfoParamModel
                {
                    ProvinceId = CurrentData.ProvinceId,
                    CityId = CurrentData.CityId,
                    Mac = CurrentData.Mac.MacToHex(),
                    PlateColor = CurrentData.PlateColor,
                    PlateNumber = CurrentData.PlateNumber,
                    HeartBeat = CurrentData.HeartBeat,
                    TcpAnswerTimeout = CurrentData.TcpAnswerTimeout,
                    TcpRepeatCount = CurrentData.TcpRepeatCount,
                    UdpAnswerTimeout = CurrentData.UdpAnswerTimeout,
                    UdpRepeatCount = CurrentData.UdpRepeatCount,
                    SmsAnswerTimeout = CurrentData.SmsAnswerTimeout,
                    SmsRepeatCount = CurrentData.SmsRepeatCount
                }
            };

            _jt808NetService.WebSocketRequest(resultmodel, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                // ErrorCode 0 in a parsable reply is success; anything else shows the failure tip.
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30 * 1000);
        }

        private void SaveToJt2019Device(List<string> devs)
        {
            // base.OnSave runs first, so the empty-target exit must clear IsBusy.
            base.OnSave();
            if (devs == null || !devs.Any())
            {
                IsBusy = false;
                return;
            }

            var devIds = new StringBuilder();
            // E.g. targets ["d1","d2"] become "d1,d2," and then "d1,d2" after the trim.
            devs.ForEach(dev => { devIds.Append(dev + ","); });

            // Rebuilds the packed single-CAN value from the five fields in the layout LoadParams
            // unpacks.
            long canSingleCollectionSet;

            // The interval goes to bits 63 to 32; e.g. 100 gives 0x6400000000.
            canSingleCollectionSet = CurrentData.CanSingleCollectInterval << 32;
            // Shifting right by 31 leaves bit 0 free, the channel flag is ORed in, and shifting
            // back puts it at bit 31; the next two lines repeat this for bits 30 and 29. With
            // channel 1, frame type 0 and collect type 1 the value becomes 0x64A0000000. Each flag
            // must be 0 or 1, or it spills into the bits above it.
            canSingleCollectionSet = (canSingleCollectionSet >> 31 | CurrentData.CanSingleCanChn) << 31;
            canSingleCollectionSet = (canSingleCollectionSet >> 30 | CurrentData.CanSingleFrameType) << 30;
            canSingleCollectionSet = (canSingleCollectionSet >> 29 | CurrentData.CanSingleDataCollectType) << 29;

            // After the shifts bits 0 to 28 are all zero, so XOR with a CAN id that fits in 29
            // bits acts as OR; e.g. 0x64A0000000 ^ 0x123 gives 0x64A0000123.
            canSingleCollectionSet = canSingleCollectionSet ^ CurrentData.CanSingleCanId;


            // A plate number and MAC belong to one terminal, so they are blanked unless the only
            // target is the loaded terminal.
            var plateNumber = CurrentData.PlateNumber;
            // The MAC is converted back to hex before sending, matching the HexToMac conversion
            // done on load.
            var mac = CurrentData.Mac.MacToHex();
            // 多选下发时，不需要下发车牌号和mac地址
            if (devs.Count > 1 || devs[0] != _devId)
            {
                // devs[0] is safe to read here because the empty case has already returned.
                plateNumber = string.Empty;
                mac = string.Empty;
            }

            // Unlike SaveToDevice, this request also carries the GNSS settings, both CAN channel
            // spans and the packed single-CAN value, sent as ulong.
            var resultmodel = new SetDevParamRequestModel<Jt2019DevInfoParamModel>
            {
                Cmd = "setParam",
                DevIds = (devIds.ToString()).Trim(','),
                Params = new Jt2019DevInfoParamModel
                {
                    ProvinceId = CurrentData.ProvinceId,
                    CityId = CurrentData.CityId,
                    Mac = mac,
                    PlateColor = CurrentData.PlateColor,
                    PlateNumber = plateNumber,
                    HeartBeat = CurrentData.HeartBeat,
                    TcpAnswerTimeout = CurrentData.TcpAnswerTimeout,
                    TcpRepeatCount = CurrentData.TcpRepeatCount,
                    UdpAnswerTimeout = CurrentData.UdpAnswerTimeout,
                    UdpRepeatCount = CurrentData.UdpRepeatCount,
                    SmsAnswerTimeout = CurrentData.SmsAnswerTimeout,
                    SmsRepeatCount = CurrentData.SmsRepeatCount,

                    GnssLocationMode = CurrentData.GnssLocationMode,
                    GnssLocationDataUploadWay = CurrentData.GnssLocationDataUploadWay,
                    GnssLocationDataUploadSet = CurrentData.GnssLocationDataUploadSet,
                    GnssBaudRate = CurrentData.GnssBaudRate,
                    GnssCollectionFrequency = CurrentData.GnssCollectionFrequency,
                    GnssOutputFrequency = CurrentData.GnssOutputFrequency,

                    CanChn1CollectionTimeSpan = CurrentData.CanChn1CollectionTimeSpan,
                    CanChn1UploadTimeSpan = CurrentData.CanChn1UploadTimeSpan,
                    CanChn2UploadTimeSpan = CurrentData.CanChn2UploadTimeSpan,
                    CanChn2CollectionTimeSpan = CurrentData.CanChn2CollectionTimeSpan,

                    CanSingleCollectionSet = (ulong)canSingleCollectionSet
                }
            };
            // The reply must parse to a result with ErrorCode 0 to count as success; otherwise, or
            // when the second callback runs, IsBusy is cleared and the failure tip is shown.
            _jt808NetService.WebSocketRequest(resultmodel, p =>
            {
                IsBusy = false;
                var result = JsonHelper.DeserializeJsonToObject<CommonResultModel>(p);
                if (result != null && result.ErrorCode == 0)
                    ShowTip(ResourceHelper.FindKey("SaveSuccess"));
                else
                    ShowTip(ResourceHelper.FindKey("SaveFailed"));
            }, () => { IsBusy = false; ShowTip(ResourceHelper.FindKey("SaveFailed")); }, 30 * 1000);
        }
    }
}
