/*
 * Newtonsoft.Json shape of a pushed satellite-status message. SatelliteStateInfoPush names the
 * device, plate and time and nests two parts: LocationInfo with position, altitude, speed, heading
 * and the status and alarm bit words, and SatelliteStateInfo with per-system counts plus one
 * Satellite entry per tracked satellite. Scalars default to 0 and references to null, so a key
 * missing from the push leaves that default in place.
 */
using NewClientWpf.Infrastructure.CommonStructs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// 卫星状态信息
    /// </summary>
    public class SatelliteStateInfoPush
    {
        [JsonProperty("devIdno")]
        public string DevId { get; set; } = null;

        [JsonProperty("plateIdNo")]
        public string PlateNo { get; set; } = null;

        [JsonProperty("plateColor")]
        public int PlateColor { get; set; } = 0;

        /// <summary>
        /// Held as the raw string; nothing here parses it, so format handling rests with the
        /// consumer.
        /// </summary>
        [JsonProperty("dateTime")]
        public string DateTime { get; set; } = null;

        /// <summary>
        /// Both nested parts stay null when their key is absent, so read them only after a null
        /// check.
        /// </summary>
        [JsonProperty("locationInfo")]
        public LocationInfo Locate { get; set; } = null;

        [JsonProperty("satelliteState")]
        public SatelliteStateInfo SatelliteInfo { get; set; } = null;
    }



    /// <summary>
    /// 定位信息
    /// </summary>
    public class LocationInfo
    {
        /// <summary>
        /// The position sits under the key "loc" and stays null when the push omits it.
        /// </summary>
        [JsonProperty("loc")]
        public LocPostion Pos { get; set; } = null;

        /// <summary>
        /// 海拔高度(m)
        /// </summary>
        [JsonProperty("altitude")]
        public int Altitude { get; set; } = 0;

        /// <summary>
        /// 速度
        /// </summary>
        [JsonProperty("speed")]
        public double Speed { get; set; } = 0;

        /// <summary>
        /// 方向(0～360度)
        /// </summary>
        [JsonProperty("angle")]
        public int Angle { get; set; } = 0;

        /// <summary>
        /// 状态值
        /// </summary>
        [JsonProperty("statusDWord")]
        public uint StatusDWord { get; set; } = 0;

        /// <summary>
        /// 报警值
        /// </summary>
        [JsonProperty("alarmsDWord")]
        public uint AlarmsDWord { get; set; } = 0;
    }


    /// <summary>
    /// The four counts arrive separately and are not computed from Satellites, so they need not
    /// match its length.
    /// </summary>
    public class SatelliteStateInfo
    {
        /// <summary>
        /// 可用北斗卫星个数
        /// </summary>
        [JsonProperty("bigDipperCount")]
        public int BigDipperCount { get; set; } = 0;

        /// <summary>
        /// 可用GPS卫星个数
        /// </summary>
        [JsonProperty("gpsCount")]
        public int GpsCount { get; set; } = 0;

        /// <summary>
        /// 可用GLONASS星个数
        /// </summary>
        [JsonProperty("glonassCount")]
        public int GlonassCount { get; set; } = 0;

        /// <summary>
        /// 可用Galileo卫星个数
        /// </summary>
        [JsonProperty("galileoCount")]
        public int GalileoCount { get; set; } = 0;

        /// <summary>
        /// Unlike RecordDateModel, no list is created up front, so a push without "satellite"
        /// leaves this null rather than empty.
        /// </summary>
        [JsonProperty("satellite")]
        public List<Satellite> Satellites { get; set; } = null;

    }

    /// <summary>
    /// 卫星信息
    /// </summary>
    public class Satellite
    {
        /// <summary>
        /// 卫星类型
        /// 1 GPS卫星
        /// 2 北斗卫星
        /// 4 Glonass卫星
        /// 8 Galileo卫星
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; } = 0;

        /// <summary>
        /// PRN编码
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; } = 0;

        /// <summary>
        /// 卫星仰角
        /// </summary>
        [JsonProperty("elevation")]
        public int Elevation { get; set; } = 0;

        /// <summary>
        /// 卫星方位角
        /// </summary>
        [JsonProperty("azimuth")]
        public int Azimuth { get; set; } = 0;

        /// <summary>
        /// 载噪比
        /// </summary>
        [JsonProperty("carrier_to_noise")]
        public int Snr { get; set; } = 0;
    }



}
