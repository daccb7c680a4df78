using System.Linq;
using System.Text;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One fuel sensor of the "[Fuelset]" block. The device numbers the keys per sensor, so each
    /// value is the entry whose key contains its name, e.g. AlarmEnable.
    /// </summary>
    public class FuelSetItemModel : BlockParamModel, IOperateParams
    {
        public int Index { get; set; }

        public string DeviceName { get; set; }

        public string AlarmEnable
        {
            get { return GetByName(nameof(AlarmEnable)); }
            set { SetByName(nameof(AlarmEnable), value); }
        }

        public string DeviceId
        {
            get { return GetByName(nameof(DeviceId)); }
            set { SetByName(nameof(DeviceId), value); }
        }

        public string ValueLmt
        {
            get { return GetByName(nameof(ValueLmt)); }
            set { SetByName(nameof(ValueLmt), value); }
        }

        public string FuelCoeff
        {
            get { return GetByName(nameof(FuelCoeff)); }
            set { SetByName(nameof(FuelCoeff), value); }
        }

        public string FuelTankVol
        {
            get { return GetByName(nameof(FuelTankVol)); }
            set { SetByName(nameof(FuelTankVol), value); }
        }

        private string GetByName(string name)
        {
            return Items.FirstOrDefault(i => i.Key.Contains(name))?.Value;
        }

        private void SetByName(string name, string value)
        {
            var item = Items.FirstOrDefault(i => i.Key.Contains(name));
            if (item != null)
            {
                item.Value = value;
            }
        }

        /// <summary>
        /// Every entry as "Key = Value," in the order read; FuelSetModel drops the unchanged ones
        /// and the last comma.
        /// </summary>
        public override string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            foreach (var item in Items)
            {
                sb.Append(item.Key + " = " + item.Value + ",");
            }
            return sb.ToString();
        }
    }
}
