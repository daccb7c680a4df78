/*
 * Supplies the speed-unit choices as name/value pairs, with names from localized application
 * resources and values set to the SpeedUnit enum number as text.
 */
using System.Collections.Generic;
using NewClientWpf.Model;

namespace NewClientWpf.Util
{
	public class StaticDataSourceModel
	{
		private StaticDataSourceModel()
		{
			// Runs once, when _instance is built, so the names reflect the resources loaded at
			// that moment; a missing resource leaves a null name.
			_speedUnits = new List<KeyValueModel>()
			{
				new KeyValueModel()
				{
					Name = ResourceHelper.FindKey("SpeedUnitKm"),
					Value = ((int)SpeedUnit.Kilometers).ToString(),
				},
				new KeyValueModel()
				{
					Name = ResourceHelper.FindKey("SpeedUnitMph"),
					Value = ((int)SpeedUnit.MilePerHour).ToString(),
				},
				new KeyValueModel()
				{
					Name = ResourceHelper.FindKey("SpeedUnitKn"),
					Value = ((int)SpeedUnit.Knots).ToString(),
				}
			};
		}

		private static List<KeyValueModel> _speedUnits = new List<KeyValueModel>();

		/// <summary>
		/// Must stay below _speedUnits, because static initializers run in textual order and the
		/// empty list would otherwise replace the one this constructor builds.
		/// </summary>
		private static StaticDataSourceModel _instance = new StaticDataSourceModel();
		public static StaticDataSourceModel Instance
		{
			get { return _instance; }
		}

		public List<KeyValueModel> GetSpeedUnits()
		{
			// Returns a fresh list on each call, so callers can change it without affecting the
			// shared list; the items themselves are shared.
			return new List<KeyValueModel>(_speedUnits);
		}
	}
}
