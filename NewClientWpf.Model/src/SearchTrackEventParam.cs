/*
 * Event payload for a track search: device id, DateTime window, and a TrackModel list that starts
 * null because it has no initializer.
 */
using System;
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    public class SearchTrackEventParam
    {
        public string DevId { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public List<TrackModel> TrackDatas { get; set; }
    }
}
