/*
 * Describes the single-vehicle area search reply: a count and a "data" array of position samples,
 * each with device ID, time, plate colour and a nested lng/lat object.
 */
using System.Collections.Generic;
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class AreaSearchSingleVehicleResponseModel : ResponseBaseModel
    {
        [JsonProperty("totalRecord")]
        public int TotalRecord { get; set; }

        /// <summary>
        /// The list property shares its name with its element type, Status.
        /// </summary>
        [JsonProperty("data")]
        public List<Status> Status { get; set; }
    }

    public class Status
    {
        [JsonProperty("devIDNO")]
        public string DevIdNo { get; set; }

        [JsonProperty("datetime")]
        public string Datetime { get; set; }

        /// <summary>
        /// "loc" is a nested JSON object read into Location.
        /// </summary>
        [JsonProperty("loc")]
        public Location Loc { get; set; }

        [JsonProperty("plateColor")]
        public int PlateColor { get; set; }
    }

    public class Location
    {
        [JsonProperty("lng")]
        public double Lng { get; set; }

        [JsonProperty("lat")]
        public double Lat { get; set; }
    }
}
