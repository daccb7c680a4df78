using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util;
using static NewClientWpf.Apis.MediaNetLIB;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    /// <summary>
    /// One FTP download job of the storage server, a row of the FTP task dialog. The codes of the
    /// job item are kept as the enums beside this class; their texts are the language keys the
    /// enums carry.
    /// </summary>
    public class FtpTaskModel : ObservableBase
    {
        public uint ID { get; private set; }
        public string Plate { get; private set; }
        /// <summary>Zero-based channel; -1 is every channel.</summary>
        public int Channel { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public ResourceType Resource { get; private set; }
        public StreamType Stream { get; private set; }
        public StorageType Storage { get; private set; }
        /// <summary>Networks the job may use: Wi-Fi 1, LAN 2, 3G/4G 4.</summary>
        public byte NetworkSelected { get; private set; }

        private FtpDownState _state;
        public FtpDownState State
        {
            get { return _state; }
            set
            {
                if (Set(() => State, ref _state, value))
                {
                    RaisePropertyChanged(() => StateText);
                }
            }
        }

        public string ChannelText => Channel < 0 ? ResourceHelper.FindKey("All") : string.Format(ResourceHelper.FindKey("Ftp_Channnel"), Channel + 1);
        public string ResourceText => Text(Resource);
        public string StreamText => Text(Stream);
        public string StorageText => Text(Storage);
        public string StateText => Text(State);
        public string NetworkText => string.Join(",", Enum.GetValues(typeof(NetworkType)).Cast<NetworkType>()
            .Where(x => (NetworkSelected & (1 << (int)x)) != 0).Select(x => Text(x)));

        public static FtpTaskModel FromItem(JT_FTP_DOWNLOAD_JOB_ITEM item)
        {
            return new FtpTaskModel
            {
                ID = item.uID,
                Plate = item.szPlate,
                Channel = item.ucChannel,
                StartTime = item.stStartTime.ToDt(),
                EndTime = item.stEndTime.ToDt(),
                Resource = (ResourceType)item.ucResourceType,
                Stream = (StreamType)item.ucStreamType,
                Storage = (StorageType)item.ucStorage,
                NetworkSelected = item.ucNetworkSelected,
                _state = (FtpDownState)item.ucJobState
            };
        }

        private static string Text(Enum value)
        {
            var description = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            return description == null ? value.ToString() : ResourceHelper.FindKey(description.Description);
        }
    }
}
