using System.Linq;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// General recording settings of the "[RecordSet]" block ("[JT1076RecordSet]" on a JT/T 1076
    /// device), or the REC_GENERAL element of the XML parameters. The channel and the number of
    /// recordings of an ADAS, DSM or BSD alarm are written together once either changed.
    /// </summary>
    public class RecordGeneralModel : BlockParamModel
    {
        private static readonly string[] AlarmGroups = { "Adas", "Dsm", "Bsd" };

        public RecordGeneralModel() : base("RecordSet", "REC_GENERAL")
        {
        }

        /// <summary>
        /// The device is a JT/T 1076 device; set before LoadParams.
        /// </summary>
        public bool IsJt { get; set; }

        /// <summary>
        /// Number of channels of the device.
        /// </summary>
        public string devMaxChNum
        {
            get { return GetValue(nameof(devMaxChNum)); }
            set { SetValue(nameof(devMaxChNum), value); }
        }

        protected override string GetBlockName(string key)
        {
            return IsJt ? "JT1076" + BlockName : BlockName;
        }

        protected override bool IsToWrite(ParamItemModel item)
        {
            var group = AlarmGroups.FirstOrDefault(g => IsGroupKey(g, item.Key));
            if (group == null)
            {
                return item.IsDataChanged();
            }
            return Items.Any(i => i.Block == item.Block && IsGroupKey(group, i.Key) && i.IsDataChanged());
        }

        private static bool IsGroupKey(string group, string key)
        {
            return key.Contains(group + "Chn") || key.Contains(group + "AlarmRecVidNum");
        }
    }
}
