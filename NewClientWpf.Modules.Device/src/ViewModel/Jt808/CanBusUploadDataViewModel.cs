/*
 * Displays a batch of CAN bus frames. The caller puts a JSON text in CanBusUploadData, and
 * OnLoaded parses it, copies the count and receive time into bindable properties, then fills
 * CanBusDataSource with one numbered row per item. Each row splits the 32-bit CAN id into three
 * flag bits and a bus id, and shows the 64-bit data word as hex.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class CanBusUploadDataViewModel : BaseDialogViewModel
    {
        public CanBusUploadDataViewModel()
        {
            Title = ResourceHelper.FindKey("CanBusShowCanDataTitle");
            CanBusDataSource = new ObservableCollection<CanBusDataModel>();
        }

        /// <summary>
        /// Must be assigned before OnLoaded runs; when it is null or empty, OnLoaded returns and
        /// the collection keeps whatever rows it already had.
        /// </summary>
        public string CanBusUploadData { get; set; }

        public ObservableCollection<CanBusDataModel> CanBusDataSource { get; }

        private string _canDataRecvTime;
        public string CanDataRecvTime
        {
            get { return _canDataRecvTime; }
            set { Set(() => CanDataRecvTime, ref _canDataRecvTime, value); }
        }

        private int _canDataCount;
        public int CanDataCount
        {
            get { return _canDataCount; }
            set { Set(() => CanDataCount, ref _canDataCount, value); }
        }

        public override void OnLoaded()
        {
            if (string.IsNullOrEmpty(CanBusUploadData))
            {
                return;
            }
            // Cleared before parsing, so loading again replaces the rows instead of appending to
            // them.
            CanBusDataSource.Clear();
            var uploadData = JsonConvert.DeserializeObject<JObject>(CanBusUploadData);
            CanDataCount = uploadData.GetToken<int>("$.count");
            CanDataRecvTime = uploadData.GetToken<string>("$.recvTime");
            var items = uploadData.GetToken<JArray>("$.items");
            var dataIndex = 1;
            // Without an items array the count and receive time are still shown, but the table
            // stays empty.
            if (items == null)
            {
                return;
            }
            items.ToList().ForEach(jData =>
            {
                var canId = jData.GetToken<uint>("$.canID");
                // Bit 31 is the channel, bit 30 the frame type, bit 29 the collection type, and
                // the low 29 bits the bus id. For 0xC0000123 this gives channel 1 (shown as
                // "CAN2"), an extended frame, raw collection and bus id 0x123.
                var canChn = (canId >> 31) & 0x01;
                var frameType = (canId >> 30) & 0x01;
                var dataCollectType = (canId >> 29) & 0x01;
                var canBusId = canId & 0x1FFFFFFF;
                var canData = jData.GetToken<string>("$.canData");
                var canDataUll = jData.GetToken<ulong>("$.canDataUll");
                // The cast keeps the bit pattern, and NetworkToHostOrder reverses the byte order
                // on a little-endian host. So 0x0102030405060708 prints as "0807060504030201", and
                // X16 always gives 16 digits.
                var canDataMb = IPAddress.NetworkToHostOrder((long)canDataUll);
                var data = canDataMb.ToString("X16");
                CanBusDataModel dataModel = new CanBusDataModel
                {
                    Index = dataIndex++,
                    CanChn = GetCanChnDesc(canChn),
                    CanFrameType = GetCanFrameTypeDesc(frameType),
                    CanDataCollectType = GetCanDataCollectTypeDesc(dataCollectType),
                    CanBusId = canBusId,
                    CanData = data
                };
                CanBusDataSource.Add(dataModel);
            });
        }

        #region 私有方法

        private string GetCanChnDesc(uint canChn)
        {
            // The 0-based channel bit is shown 1-based, so 0 becomes "CAN1".
            return string.Format("CAN{0}", canChn + 1);
        }

        private string GetCanFrameTypeDesc(uint frameType)
        {
            var frameTypeDesc = "";
            if (frameType == 1)
            {
                frameTypeDesc = ResourceHelper.FindKey("Jt808DevInfoCanFrameTypeExtend");
            }
            else if (frameType == 0)
            {
                frameTypeDesc = ResourceHelper.FindKey("Jt808DevInfoCanFrameTypeStandard");
            }
            return frameTypeDesc;
        }

        private string GetCanDataCollectTypeDesc(uint dataCollectType)
        {
            var dataCollectTypeDesc = "";
            if (dataCollectType == 1)
            {
                dataCollectTypeDesc = ResourceHelper.FindKey("Jt808DevInfoCanDataCollectTypeSum");
            }
            else if (dataCollectType == 0)
            {
                dataCollectTypeDesc = ResourceHelper.FindKey("Jt808DevInfoCanDataCollectTypeRaw");
            }
            return dataCollectTypeDesc;
        }

        #endregion 私有方法
    }
}
