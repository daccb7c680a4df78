using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Tells that the GPS data of a device now comes from, or no longer comes from, a third party.
    /// </summary>
    public class GpsSourceChangedEventArgs : EventArgs
    {
        public string DevId { get; set; }
        public bool IsGpsSourceChanged { get; set; }
        public uint[] GpsStatus { get; set; }

        public GpsSourceChangedEventArgs(string devId, bool isGpsSourceChanged, uint[] gpsStatus)
        {
            DevId = devId;
            IsGpsSourceChanged = isGpsSourceChanged;
            GpsStatus = gpsStatus;
        }
    }
}
