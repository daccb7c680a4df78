using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.EvidenceCenter.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.EvidenceCenter.Dto
{
    /// <summary>
    /// Converts the records of an alarm's track file to the track model, and the model to the
    /// point the map draws.
    /// </summary>
    public static class AlarmTrackDataDto
    {
        /// <summary>
        /// The file holds its numbers in network byte order (JT/T 808), the time as BCD
        /// YYMMDDhhmmss.
        /// </summary>
        public static AlarmTrackDataModel ConvertDto(AlarmTrackData_S entity)
        {
            var alarmFlag = IPAddress.NetworkToHostOrder(entity.AlarmFlag);
            return new AlarmTrackDataModel
            {
                DataBlockNum = IPAddress.NetworkToHostOrder(entity.DataBlockNum),
                CurrentBlockIndex = IPAddress.NetworkToHostOrder(entity.CurrentBlockIndex),
                AlarmFlag = alarmFlag,
                StatusFlag = IPAddress.NetworkToHostOrder(entity.StatusFlag),
                Latitude = IPAddress.NetworkToHostOrder(entity.Latitude),
                Longitude = IPAddress.NetworkToHostOrder(entity.Longitude),
                GpsSpeed = IPAddress.NetworkToHostOrder(entity.GpsSpeed),
                GpsDirection = IPAddress.NetworkToHostOrder(entity.GpsDirection),
                GpsTime = entity.GpsTime == null ? default(DateTime) : entity.GpsTime.BcdToDateTime(),
                AlarmType = Enumerable.Range(0, 32).Where(bit => ((alarmFlag >> bit) & 1) == 1)
                    .Select(CommonHelper.GetJt808AlarmType).Where(name => !string.IsNullOrEmpty(name)).ToList().JoinTogether(',')
            };
        }

        /// <summary>
        /// Coordinates in degrees, signed by the status flag. The description holds the time,
        /// the speed text, the alarms and the location, as far as they are set.
        /// </summary>
        public static AlarmTrackData ConvertToJson(AlarmTrackDataModel model)
        {
            var latLng = CommonHelper.GetAdjustLatLng(model.Latitude, model.Longitude, model.StatusFlag);
            var desc = new List<string>
            {
                model.GpsTime.ToString("yyyy-MM-dd HH:mm:ss"), model.SpdWithDirectionAndUnit, model.AlarmType, model.Location
            };
            return new AlarmTrackData
            {
                DevId = model.DevId,
                Id = model.Id,
                DevName = model.DevName,
                IsAlarm = !string.IsNullOrEmpty(model.AlarmType),
                VehicleStatus = desc.Where(d => !string.IsNullOrEmpty(d)).ToList().JoinTogether(','),
                Latitude = latLng.Item1.ToString("F6", CultureInfo.InvariantCulture),
                Longitude = latLng.Item2.ToString("F6", CultureInfo.InvariantCulture)
            };
        }
    }
}
