/*
 * Builds one shared list of localized speed-unit names paired with their enum values, then hands
 * out copies of it through a single instance.
 */
using System.Collections.Generic;
using NewClientWpf.Util;

namespace NewClientWpf.Model
{
    public class StaticDataSourceModel
    {
        private StaticDataSourceModel()
        {
            // Replaces the empty list set by the field initializer. Value holds the enum's integer
            // as text.
            _speedUnits = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SpeedUnitKm"),
                    Value = ((int)SpeedUnit.Kilometers).ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SpeedUnitMph"),
                    Value = ((int)SpeedUnit.MilePerHour).ToString()
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SpeedUnitKn"),
                    Value = ((int)SpeedUnit.Knots).ToString()
                }
            };
        }

        public static StaticDataSourceModel Instance
        {
            get { return _instance; }
        }

        public List<KeyValueModel> GetSpeedUnits()
        {
            // Copies the list so callers can add or remove entries without changing the shared
            // one, though the entries themselves are shared.
            return new List<KeyValueModel>(_speedUnits);
        }


        private static List<KeyValueModel> _speedUnits = new List<KeyValueModel>();
        /// <summary>
        /// Must stay below _speedUnits, because static initializers run in order. Placed above, the
        /// constructor's list would be overwritten with an empty one.
        /// </summary>
        private static StaticDataSourceModel _instance = new StaticDataSourceModel();
    }
}
