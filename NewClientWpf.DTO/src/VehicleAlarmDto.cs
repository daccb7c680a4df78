/*
 * Turns a native GPSVehicleAlarm_S into a VehicleAlarmModel, decoding byte-array fields into
 * strings and converting the alarm time with ToDTime.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System.Text;

namespace NewClientWpf.DTO
{
    public static class VehicleAlarmDto
    {
        public static VehicleAlarmModel ConvertDto(GPSVehicleAlarm_S entity)
        {
            var model = new VehicleAlarmModel();
            model.Guid = entity.Alarm.guid;
            model.DevID = CommonHelper.GetStringFromBytes(entity.szDevIDNO, Encoding.UTF8);
            model.Time = entity.Alarm.Time.ToDTime();
            model.AlarmType = entity.Alarm.AlarmType;
            model.szImgFile = CommonHelper.GetStringFromBytes(entity.Alarm.szImgFile, Encoding.UTF8);
            // Longitude and latitude are copied as the raw GPS integers, without scaling.
            model.nJingDu = entity.Alarm.Gps.Longitude;
            model.nWeiDu = entity.Alarm.Gps.Latitude;
            // Integer division drops the remainder, so a raw uiOBDSpeed of 1234 becomes 123.
            model.uiOBDSpeed = entity.Alarm.Gps.uiOBDSpeed / 10;
            model.szImgFile = CommonHelper.GetStringFromBytes(entity.Alarm.szImgFile);
            return model;
        }
    }
}
