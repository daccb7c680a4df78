/*
 * Describes fence settings: DeviceFenceModel wraps an operation type and a list of
 * DeviceFenceData, each holding a fence's shape values, its area properties and its points.
 * Constructors create the list and nested objects, so a new instance serializes with an empty
 * "data" array and a zero-filled "area_prop" instead of nulls.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    public class DeviceFenceModel
    {
        /// <summary>
        /// A public field, not a property; Json.NET binds it the same way through the attribute.
        /// </summary>
        [JsonProperty("optType")]
        public int optType;
        [JsonProperty("data")]
        public List<DeviceFenceData> Data;

        public DeviceFenceModel()
        {
            Data = new List<DeviceFenceData>();
        }

    }

    public class DeviceFenceData
    {
        [JsonProperty("fenceType")]
        public int fenceType { get; set; }
        [JsonProperty("radius")]
        public int radius { get; set; }
        [JsonProperty("area_prop")]
        public BB_AREA_PROP_S Area_prop { get; set; }
        [JsonProperty("left_top_point")]
        public List<BB_POINT_S> left_top_point { get; set; }
        [JsonProperty("lat")]
        public int lat { get; set; }
        [JsonProperty("lon")]
        public int lon { get; set; }
        /// <summary>
        /// These lengths are sent separately, so nothing here keeps them in step with
        /// left_top_point.Count.
        /// </summary>
        [JsonProperty("inflection_arrlen")]
        public int inflection_arrlen { get; set; }
        [JsonProperty("vertex_arrlen")]
        public int vertex_arrlen { get; set; }

        [JsonProperty("alarmType")] 
        public int alarmType { get; set; }

        public DeviceFenceData()
        {
            left_top_point = new List<BB_POINT_S>();
            Area_prop = new BB_AREA_PROP_S();
        }
    }

    public class BB_AREA_PROP_S
    {
        [JsonProperty("id")]
        public uint Id { get; set; }
        [JsonProperty("prop")]
        public uint Prop { get; set; }
        [JsonProperty("start_time")]
        public uint Start_time { get; set; }
        [JsonProperty("end_time")]
        public uint End_time { get; set; }
        /// <summary>
        /// ushort and byte limit max_speed to 0 through 65535 and over_speed_duration to 0 through
        /// 255.
        /// </summary>
        [JsonProperty("max_speed")]
        public ushort Max_speed { get; set; }
        [JsonProperty("over_speed_duration")]
        public byte Over_speed_duration { get; set; }
    }

    public class BB_POINT_S
    {
        [JsonProperty("lat")]
        public int lat { get; set; }
        [JsonProperty("lon")]
        public int lon { get; set; }
        [JsonProperty("road_width")]
        public int road_width { get; set; }
    }

}
