using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// One value of a chart series at a time.
    /// </summary>
    public class DateModel
    {
        public DateTime RecordTime { get; set; }
        public double DataValue { get; set; }
    }
}
