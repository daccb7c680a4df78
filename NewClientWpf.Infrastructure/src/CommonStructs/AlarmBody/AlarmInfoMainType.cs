namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Main types of the safety alarms whose attachments the evidence analysis reads, in the main
    /// type numbers of the alarm queries (also the peripheral id of an attachment's file name).
    /// </summary>
    public enum AlarmInfoMainType
    {
        /// <summary>Driver identity alarm (56).</summary>
        Identity = 56,
        /// <summary>Fierce-driving alarm (112).</summary>
        Emergency_Check_In = 112,
        /// <summary>GNSS alarm (113).</summary>
        GPSException = 113,
        /// <summary>Epidemic-control alarm (203).</summary>
        EnvironmentalDetection = 203,
        KeywordAlarm = 204,
        BlackListMatching = 234
    }
}
