/*
 * Turns a GPSDEVDevInfo_S device record into a GpsDevDevinfoModel in one pass. Text fields are
 * decoded from byte arrays with GetStringFromBytes, or with AnsiToUtf8 for the vehicle and SIM
 * fields. Name lists are split out by the CommonHelper name helpers. UiModule is stored as the raw
 * mask, not unpacked into flags as DeviceDto does.
 */
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.DTO {
    public static class GpsDevDevinfoDto {

        public static GpsDevDevinfoModel ConvertDto(GPSDEVDevInfo_S entity) {
            var model = new GpsDevDevinfoModel {
                Id = entity.nID,
                DevId = CommonHelper.GetStringFromBytes(entity.szIDNO),
                DevName = CommonHelper.GetStringFromBytes(entity.szName),
                DevType = entity.nType,
                TempSensorNum = entity.ucTempSensorNum,
                UiModule = entity.uiModule,
                PayEnable = entity.cPayEnable,
                PayPeriod = entity.cPayPeriod,
                PayMonth = entity.cPayMonth,
                PayDelayDay = entity.cPayDelayDay,
                PayBegin = entity.uiPayBegin,
                Due_date = entity.due_date,
                PeripheralProtocol = entity.SecurityProtocolType,
            };
            model.DevName = model.DevName;
            model.DevIcon = entity.ucIcon;
            model.Online = entity.nOnline;
            model.DriverName = CommonHelper.GetStringFromBytes(entity.szDriverName);
            model.DriverTel = CommonHelper.GetStringFromBytes(entity.szDriverTele); 
            model.GroupId = entity.nGroup;
            model.ChannelNum = entity.ucChanNum;
            model.IoInNum = entity.ucIoInNum;
            // Channel and temperature sensor names follow the reported counts, while IO inputs use
            // a fixed 8 and extents a fixed 4. Both IO lists go through GetIoNames, whereas
            // DeviceDto decodes extents with GetExtendIoNames.
            model.ChannelNames = CommonHelper.GetChannelNames(entity.szChnName, entity.ucChanNum);
            model.IoInNames = CommonHelper.GetIoNames(entity.szIoInName, 8);
            model.IoInExtents = CommonHelper.GetIoNames(entity.szIoInExtent, 4);
            model.TempSensorNames = CommonHelper.GetTempSensorNames(entity.szTempSensorName, entity.ucTempSensorNum);
            // The company text is built by joining bytes from szVehiCampany and then szReserve,
            // and the combined array is decoded by AnsiToUtf8.
            var alllist = new List<byte>();
            alllist.AddRange(entity.szVehiCampany.Take(entity.szName.Length - 1));
            alllist.AddRange(entity.szReserve);
            model.VehiCompany = CommonHelper.AnsiToUtf8(alllist.ToArray());
            model.VehiBrand = CommonHelper.AnsiToUtf8(entity.szVehiBand);
            model.SimCard = CommonHelper.AnsiToUtf8(entity.szSIMCard);
            model.VehiType = CommonHelper.AnsiToUtf8(entity.szVehiType);
            model.VehiUse = CommonHelper.AnsiToUtf8(entity.szVehiUse);
            return model;
        }
    }
}
