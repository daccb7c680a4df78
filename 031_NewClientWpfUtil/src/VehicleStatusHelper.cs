using System.Collections.Generic;
using System.Reflection;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The texts of vehicle states, alarm types and driver checks that the screens show. Methods
    /// on a value with "this" serve both as VehicleStatusHelper.X(v) and as v.X().
    /// </summary>
    public static class VehicleStatusHelper
    {
        private static Dictionary<int, string> _alarmTypeNames;

        /// <summary>
        /// The name of a device alarm code: the language text keyed by its DevAlarmType constant
        /// name (e.g. 11 is "GPS_ALARM_TYPE_OVERSPEED"), or that name itself when no text is
        /// loaded. Unknown codes give the number.
        /// </summary>
        public static string GetIvmsAlarmTypeDesc(this int alarmType)
        {
            if (_alarmTypeNames == null)
            {
                var names = new Dictionary<int, string>();
                foreach (var field in typeof(DevAlarmType).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.IsLiteral && field.FieldType == typeof(int))
                    {
                        var code = (int)field.GetRawConstantValue();
                        if (!names.ContainsKey(code)) names.Add(code, field.Name);
                    }
                }
                _alarmTypeNames = names;
            }
            if (!_alarmTypeNames.TryGetValue(alarmType, out var name)) return alarmType.ToString();
            return ResourceHelper.FindKey(name) ?? name;
        }

        /// <summary>
        /// The result of a driver face comparison (HeiBiaoMatchResultType).
        /// </summary>
        public static string GetMatchResultDesc(this int result)
        {
            switch (result)
            {
                case HeiBiaoMatchResultType.Suc:
                case HeiBiaoMatchResultType.Suc2:
                    return ResourceHelper.FindKey("DriverIdentity_MatchingSuccess");
                case HeiBiaoMatchResultType.NoFace:
                    return ResourceHelper.FindKey("DriverIdentity_NoDriverFace");
                case HeiBiaoMatchResultType.Timeout:
                    return ResourceHelper.FindKey("DriverIdentity_MatchingTimeout");
            }
            return ResourceHelper.FindKey("DriverIdentity_MatchingFailure");
        }

        /// <summary>
        /// What triggered a driver face comparison (HeiBiaoSimilarType): card in, inspection,
        /// dynamic, interval, ACC on, leave and back, black list match.
        /// </summary>
        public static string GetSimilarTypeDesc(this int similarType)
        {
            return ResourceHelper.FindKey("DriverIdentitySimilarType" + similarType);
        }

        public static string GetHeiBiaoSimilarTypeDesc(int similarType)
        {
            return similarType.GetSimilarTypeDesc();
        }

        /// <summary>
        /// 1 is male; any other value is female, as in face recognition alarms.
        /// </summary>
        public static string GetGenderDesc(int gender)
        {
            return ResourceHelper.FindKey(gender == 1 ? "GenderMale" : "GenderFemale");
        }
    }
}
