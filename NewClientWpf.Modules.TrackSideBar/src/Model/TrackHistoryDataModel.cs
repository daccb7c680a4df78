using NewClientWpf.Model.JsonModel;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    /// <summary>
    /// One row of the day's trace report (getTraceReport): a driving record (iStatus 1) with its
    /// point list, or a stop record (iStatus 0) at one position.
    /// </summary>
    public class TrackHistoryDataModel
    {
        public string Time { get; set; }

        public string TimeEnd { get; set; }

        public string Status { get; set; }

        public int iStatus { get; set; }

        public string Detials { get; set; }

        public List<TraceLocation> Locations { get; set; }

        public DateTime StartTime { get; set; }

        public double lat { get; set; }

        public double lng { get; set; }
    }
}
