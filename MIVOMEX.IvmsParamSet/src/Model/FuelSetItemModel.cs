using System.Text;
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One fuel sensor of the "[Fuelset]" block: its entries, as FuelSetModel cuts them out.
    /// </summary>
    public class FuelSetItemModel : BlockParamModel, IOperateParams
    {
        public int Index { get; set; }

        public string DeviceName { get; set; }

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
