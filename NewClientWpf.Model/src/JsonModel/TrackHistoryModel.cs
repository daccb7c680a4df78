/*
 * Reply to a daily track-history request: a message plus a list of track segments. Each segment
 * has a state, top speed, mileage, start and end times, a start position and its track points.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    public class TrackHistoryModel
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public List<TrackHistoryModelItem> Data { get; set; }

        /// <summary>
        /// Starting with an empty list means Data is not null when the reply leaves out the data
        /// key.
        /// </summary>
        public TrackHistoryModel()
        {
            Data = new List<TrackHistoryModelItem>();
        }
    }
    public class TrackHistoryModelItem
    {
        [JsonProperty("state")]
        public int State { get; set; }

        [JsonProperty("maxSpeed")]
        public string MaxSpeed { get; set; }

        [JsonProperty("mileage")]
        public string Mileage { get; set; }

        [JsonProperty("startTime")]
        public string startTime
        {
            get;
            set;
        }

        [JsonProperty("endTime")]
        public string EndTime { get; set; }

        [JsonProperty("position")]
        public TraceLocation Position { get; set; }//轨迹起点

        /// <summary>
        /// The key is the capitalized "Points", unlike the other keys; the constructor below makes
        /// the list empty rather than null when the key is absent.
        /// </summary>
        [JsonProperty("Points")]
        public List<TraceLocation> Points { get; set; }//轨迹点
        public TrackHistoryModelItem()
        {
            Points = new List<TraceLocation>();
        }
    }

    public class TraceLocation
    {
        [JsonProperty("lng")]
        public double Lng { get; set; }

        [JsonProperty("lat")]
        public double Lat { get; set; }
    }
}
