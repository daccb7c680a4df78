namespace NewClientWpf.Util.Extensions
{
    public static class IntExtension
    {
        /// <summary>
        /// Whether bit index (0 = lowest) is set.
        /// </summary>
        public static bool Bit(this int value, int index)
        {
            return ((value >> index) & 1) == 1;
        }

        /// <summary>
        /// Whether alarms of this type are muted (AlarmShieldHelper.IsAlarmShield).
        /// </summary>
        public static bool IsAlarmShield(this int alarmType, bool isJt)
        {
            return AlarmShieldHelper.IsAlarmShield(alarmType, isJt);
        }

        /// <summary>
        /// Whether bit index (0-based channel) of a channel mask is set. A null mask gives
        /// whenNull: true for the enabled channels (no mask, every channel on), false for the
        /// private ones.
        /// </summary>
        public static bool ChannelEnable(this uint? mask, int index, bool whenNull = true)
        {
            return mask == null ? whenNull : mask.Value.ChannelEnable(index);
        }

        public static bool ChannelEnable(this uint mask, int index)
        {
            return index >= 0 && index < 32 && ((mask >> index) & 1u) == 1u;
        }
    }
}
