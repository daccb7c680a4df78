using System.Collections.Generic;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.EvidenceCenter.Behavior
{
    /// <summary>
    /// Decides which peripheral alarms count as duplicates of each other.
    /// </summary>
    class PeripheralAlarmComparer : IEqualityComparer<PeripheralAlarmModel>
    {
        /// <summary>
        /// Duplicates match on ProcessId, AlarmId, MainType and AlarmTypeId only; every other field
        /// is ignored here.
        /// </summary>
        public bool Equals(PeripheralAlarmModel x, PeripheralAlarmModel y)
        {
            //检查是否引用同一个对象
            if (ReferenceEquals(x, y)) return true;
            //检查x或y引用的对象是否为null
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            //检查是否为同一类型
            if (x.GetType() != y.GetType()) return false;
            //检查对象成员是否相等
            return x.ProcessId == y.ProcessId
            && x.AlarmId == y.AlarmId
            && x.MainType == y.MainType
            && x.AlarmTypeId == y.AlarmTypeId;
        }

        public int GetHashCode(PeripheralAlarmModel obj)
        {
            // Only the fields that Equals compares fold in, one at a time: the running value is
            // multiplied by 397, then XORed with the next field's hash. With ProcessId hash 1 and
            // AlarmId hash 2, the first step gives 397 ^ 2 = 399.
            return (((((obj.ProcessId.GetHashCode() * 397) ^ obj.AlarmId.GetHashCode()) * 397)
                ^ obj.MainType) * 397)
                ^ obj.AlarmTypeId.GetHashCode();
        }
    }
}
