namespace MIVOMEX.Entity
{
    /// <summary>
    /// One alarm type that a user shields, sent as an array with its count.
    /// </summary>
    public struct GPSAlarmShield_S
    {
        public int nAlarmType;
    }
}
