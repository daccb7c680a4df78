/*
 * Builds DeviceModel objects from four sources: the binary GPSDevInfo_S struct, the
 * GPSVehiDevRelation_S struct, a JSON token, and a VehicleNode paired with a DevJsonModel.
 * ConvertDto and ConvertJsonDto follow the same steps. Integer coordinates are divided by 1e6,
 * passed through CommonHelper.FixGps and stored as six-decimal strings. A module bit mask is
 * unpacked into the Support* flags, and a GPS status of 0 picks the localised "GpsValid" text.
 * GPSVehiDevConvertTo skips FixGps and the module flags, and ConvertVehicleNodeDto takes most
 * values ready-made from the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.DTO {
    public static class DeviceDto {

        public static DeviceModel ConvertDto(GPSDevInfo_S entity) {

            var dev = new DeviceModel {
                nID = entity.nID,
                DevID = CommonHelper.GetStringFromBytes(entity.szIDNO),
                DevName = CommonHelper.GetStringFromBytes(entity.szName),
                DevType = entity.nDevType,
                PayEnable = entity.cPayEnable,
                cPayPeriod = entity.cPayPeriod,
                cPayMonth = entity.cPayMonth,
                cPayDelayDay = entity.cPayDelayDay,
                uiPayBegin = entity.uiPayBegin,
                due_date = entity.due_date,
                ProtocolType= entity.cProtocol,
                PeripheralProtocol = entity.SecurityProtocolType,
            };

            // The two ref variables receive FixGps's output and are formatted below. The nJingDu
            // value goes first, so 113123456 arrives as 113.123456.
            double jingDu = 0;
            double weiDu = 0;
            CommonHelper.FixGps(entity.nJingDu / 1e6, entity.nWeiDu / 1e6,
                               ref jingDu, ref weiDu);
            // Bits of uiModule are counted from 0. Bit 7 or bit 0 sets SupportFuelSensor, bit 1
            // SupportFuelControl, bit 2 SupportElectricControl, bit 3 SupportTts and bit 10
            // SupportAiVt. Shift binds tighter than &, so each test reads (uiModule >> n) & 1. For
            // example, 0x81 sets only SupportFuelSensor, and 0x408 sets SupportTts and
            // SupportAiVt.
            dev.SupportFuelSensor = ((entity.uiModule >> 7 & 1) == 1) || ((entity.uiModule & 1) == 1);
            dev.SupportFuelControl = ((entity.uiModule >> 1 & 1) == 1);
            dev.SupportElectricControl = ((entity.uiModule >> 2 & 1) == 1);
            dev.SupportTts = ((entity.uiModule >> 3 & 1) == 1);
            dev.SupportAiVt = ((entity.uiModule >> 10 & 1) == 1);

            // The f6 format always writes six decimals using the current culture, so 22.5 becomes
            // "22.500000", or "22,500000" where the decimal separator is a comma.
            dev.nJingDu = $"{jingDu:f6}";
            dev.nWeiDu = $"{weiDu:f6}";
            dev.VehicleIcon = entity.ucIcon;
            dev.DiskType = entity.cDiskType;
            dev.IOnline = entity.nOnline;

            dev.OndutyDriver = CommonHelper.GetStringFromBytes(entity.mDVRInfo.gDVRInfo.szDriverName);
            dev.szTel = CommonHelper.GetStringFromBytes(entity.mDVRInfo.gDVRInfo.szDriverTele);
            dev.Remark = CommonHelper.GetStringFromBytes(entity.strRemark);
            dev.nGroup = entity.nGroup;
            dev.ChannelNum = entity.ucChanNum;
            dev.IoNum = entity.mDVRInfo.gDVRInfo.ucIoInNum;
            // Channel and temperature sensor names are split using the reported counts. IO names
            // use a fixed count of 8 and extended IO names a fixed 4, whatever ucIoInNum says.
            dev.Channels = CommonHelper.GetChannelNames(entity.mDVRInfo.gDVRInfo.szChnName, entity.ucChanNum);
            dev.IoNames = CommonHelper.GetIoNames(entity.mDVRInfo.gDVRInfo.szIoInName, 8);
            dev.IoExtentNames = CommonHelper.GetExtendIoNames(entity.mDVRInfo.gDVRInfo.szIoInExtent, 4);
            dev.TempSensorNum = entity.mDVRInfo.gDVRInfo.ucTempSensorNum;
            dev.TempSensorNames = CommonHelper.GetTempSensorNames(entity.mDVRInfo.gDVRInfo.szTempSensorName,
                entity.mDVRInfo.gDVRInfo.ucTempSensorNum);
            // A GPSStatu of 0 is shown as valid and any other value as invalid. The text comes
            // from the loaded resources through ResourceHelper.FindKey.
            dev.GPSStatu =
                entity.GPSStatu == 0 ? ResourceHelper.FindKey("GpsValid") : ResourceHelper.FindKey("GpsInvalid");
            dev.VehicleStatus = entity.cDevStatus;
            // The company text spans szVehiCampany and szReserve. Both are joined in that order
            // before AnsiToUtf8 decodes them, unlike the other vehicle fields, which each decode a
            // single array.
            var company = new List<byte>();
            company.AddRange(entity.mDVRInfo.gDVRInfo.szVehiCampany);
            company.AddRange(entity.mDVRInfo.gDVRInfo.szReserve);
            dev.VehicleCompany = CommonHelper.AnsiToUtf8(company.ToArray());
            dev.VehicleBrand = CommonHelper.AnsiToUtf8(entity.mDVRInfo.gDVRInfo.szVehiBand);
            dev.SimCard = CommonHelper.AnsiToUtf8(entity.szSIMCard);
            dev.VehicleType = CommonHelper.AnsiToUtf8(entity.mDVRInfo.gDVRInfo.szVehiType);
            dev.VehicleUse = CommonHelper.AnsiToUtf8(entity.mDVRInfo.gDVRInfo.szVehiUse);
            // VechileNo is not read from the struct but copied from the already decoded DevName.
            dev.VechileNo = dev.DevName;
            dev.PlateColor = CommonHelper.GetPlateColor(entity.mDVRInfo.gDVRInfo.ucPlateColor);
            dev.IsJtDev = CommonHelper.IsJtDev(dev.DevType);
            return dev;
        }

        public static DeviceModel GPSVehiDevConvertTo(GPSVehiDevRelation_S entity) {
            // Coordinates here are divided by fixVal without FixGps and formatted with the default
            // ToString. 113123456 gives "113.123456", but 113000000 gives "113", not six decimals.
            var fixVal = 1000000;
            var ioNames = new List<string>();
            // Each element of szIoInName becomes "IO" followed by that element's ToString text.
            // One name is made per element, not per ucIoInNum.
            foreach (var ks in entity.DevInfo.gDVRInfo.szIoInName) {
                ioNames.Add($"IO{ks}");
            }
            // ChannelNum counts the comma-separated entries of szChnAttr, so "1,1,0" gives 3 and
            // an empty string still gives 1. SimCard is assigned without the byte decoding used
            // elsewhere, and IsJtDev is fixed at false instead of being derived from DevType.
            return new DeviceModel {
                nID = entity.nID,
                DevID = CommonHelper.GetStringFromBytes(entity.szDevIDNO),
                DevName = CommonHelper.GetStringFromBytes(entity.szVehiIDNO),
                VechileNo = CommonHelper.GetStringFromBytes(entity.szVehiIDNO),
                DevType = entity.nDevType,
                ChannelNum = entity.szChnAttr.Split(',').Count(),
                uDriverID = entity.DevInfo.gDVRInfo.uDriverID,
                Channels = CommonHelper.GetChannelNamesV6(entity.szChnAttr.Split(',').Count()),
                DiskType = entity.cDiskType,
                FactoryType = entity.cFactoryType.ToString(),
                IOnline = entity.nOnline,
                nJingDu = ((entity.nJingDu * 1.0) / fixVal).ToString(),
                nWeiDu = ((entity.nWeiDu * 1.0) / fixVal).ToString(),
                Spd = entity.DevInfo.gDVRInfo.usSpeed.ToString(),
                IoNum = entity.DevInfo.gDVRInfo.ucIoInNum,
                IoNames = ioNames.ToArray(),
                IsJtDev = false,
                PlateColor = CommonHelper.GetPlateColor(entity.DevInfo.gDVRInfo.ucPlateColor),
                SimCard = entity.szSIMCard,
                ProtocolType = entity.cProtocol,
            };
        }

        /// <summary>
        /// Each field is read by path through the GetToken extension, and the $.mdvr.* paths read
        /// from a nested object. Fields get the same meanings as in ConvertDto, so either source
        /// yields a comparable DeviceModel.
        /// </summary>
        public static DeviceModel ConvertJsonDto(JToken entity) {

            var device = new DeviceModel {
                nID = entity.GetToken<int>("$.id"),
                DevID = entity.GetToken<string>("$.idno"),
                DevName = entity.GetToken<string>("$.name"),
                DevType = entity.GetToken<int>("$.device_type"),
                PayEnable = entity.GetToken<int>("$.pay_enable"),
                cPayPeriod = entity.GetToken<int>("$.pay_period"),
                ProtocolType=entity.GetToken<int>("$.protocol"),
                cPayMonth = entity.GetToken<int>("$.pay_month"),
                cPayDelayDay = entity.GetToken<int>("$.pay_delay_day"),
                uiPayBegin = entity.GetToken<uint>("$.pay_begin"),
                due_date = entity.GetToken<uint>("$.due_date"),
                PeripheralProtocol = entity.GetToken<int>("$.adas_protocol_type"),
                ExtVehiGps = new ExVehicleGpsModel()
            };

            //处理经纬度
            var latitude = entity.GetToken<int>("$.map_lat");
            // map_lng feeds the first FixGps argument, matching nJingDu in ConvertDto, and map_lat
            // the second.
            var longitude = entity.GetToken<int>("$.map_lng");
            double jingDu = 0;
            double weiDu = 0;
            CommonHelper.FixGps(longitude / 1e6, latitude / 1e6,
                               ref jingDu, ref weiDu);
            //special field process

            var flag = entity.GetToken<uint>("$.module");
            device.SupportFuelSensor = ((flag >> 7 & 1) == 1) || ((flag & 1) == 1);
            device.SupportFuelControl = ((flag >> 1 & 1) == 1);
            device.SupportElectricControl = ((flag >> 2 & 1) == 1);
            device.SupportTts = ((flag >> 3 & 1) == 1);
            device.SupportAiVt = ((flag >> 10 & 1) == 1);

            device.nJingDu = $"{jingDu:f6}";
            device.nWeiDu = $"{weiDu:f6}";
            device.VehicleIcon = entity.GetToken<int>("$.icon");
            device.DiskType = entity.GetToken<int>("$.disk_type");
            device.IOnline = entity.GetToken<int>("$.online");
            device.Remark = entity.GetToken<string>("$.remark");
            device.nGroup = entity.GetToken<int>("$.group_id");
            device.ChannelNum = entity.GetToken<int>("$.channel_count");

            device.OndutyDriver = entity.GetToken<string>("$.mdvr.driver_name");
            device.szTel = entity.GetToken<string>("$.mdvr.driver_telephone");

            // When channel_names yields null, default names are generated from ChannelNum, which
            // is why channel_count is read above first.
            device.Channels = entity.GetToken<string[]>("$.mdvr.channel_names") ??
                              CommonHelper.GetDefaultChannelNames(device.ChannelNum);
            device.IoNames = entity.GetToken<string[]>("$.mdvr.io_names");
            // Unlike ConvertDto, the IO and temperature sensor counts come from the array lengths:
            // three io_names give IoNum 3, and a null array gives 0.
            device.IoNum = (device.IoNames?.Length ?? 0);
            device.TempSensorNames = entity.GetToken<string[]>("$.mdvr.temperature_sensor_names");
            device.TempSensorNum = (device.TempSensorNames?.Length ?? 0);
            var gpsStatu = entity.GetToken<int>("$.map_valid");
            device.GPSStatu = gpsStatu == 0 ? ResourceHelper.FindKey("GpsValid") : ResourceHelper.FindKey("GpsInvalid");
            device.VehicleStatus = entity.GetToken<int>("$.device_status");
            device.VehicleCompany = entity.GetToken<string>("$.mdvr.vehicle_company");
            device.VehicleBrand = entity.GetToken<string>("$.mdvr.vehicle_band");
            device.SimCard = entity.GetToken<string>("$.sim_card");
            device.VehicleType = entity.GetToken<string>("$.mdvr.vehicle_type");
            device.VehicleUse = entity.GetToken<string>("$.mdvr.vehicle_use");
            device.VechileNo = device.DevName;
            device.PlateColor = CommonHelper.GetPlateColor(entity.GetToken<int>("$.mdvr.plate_color"));
            device.RelatedDevId = entity.GetToken<string>("$.related-device-idno");
            // HasVt is 1 whenever a calibration property is present, whatever its value, and 0
            // otherwise. It is read with SelectToken directly, not through GetToken.
            device.HasVt = entity.SelectToken("calibration") == null ? 0 : 1;
            device.IsJtDev = CommonHelper.IsJtDev(device.DevType);
            return device;
        }

        /// <summary>
        /// The node supplies identity, names, group and channel/IO data, and dev adds the channel
        /// enable and privacy lists and the online state. The Support* flags are set only when
        /// dev.Module has a value and otherwise keep their defaults. GPS, status and pay fields are
        /// not set on this path.
        /// </summary>
        public static DeviceModel ConvertVehicleNodeDto(VehicleNode vehicle, DevJsonModel dev) {
            var device = new DeviceModel {
                nID = vehicle.Id,
                DevID = vehicle.NodeId,
                DevName = vehicle.NodeName,
                VechileNo = vehicle.NodeName,
                VehicleCompany = vehicle.Company,
                nGroup = vehicle.ParentNodeId,
                ChannelNum = vehicle.ChannelNum,
                Channels = vehicle.Channels,
                IoNum = vehicle.IoNum,
                IoNames = vehicle.IoNames,
                VehicleIcon = vehicle.DevIcon,
                SimCard = vehicle.Sim,
                DevType = vehicle.DevType,
                PeripheralProtocol = vehicle.PeripheralProtocol,
                ProtocolType =  vehicle.ProtocolType,
                ChannelEnable = dev.EnableChannels,
                PrivacyChannels = dev.PrivacyChannels,
                IOnline = dev.Online
            };
            if (dev.Module.HasValue) {
                var val = dev.Module.Value;
                device.SupportFuelSensor = ((val >> 7 & 1) == 1) || ((val & 1) == 1);
                device.SupportFuelControl = ((val >> 1 & 1) == 1);
                device.SupportElectricControl = ((val >> 2 & 1) == 1);
                device.SupportTts = ((val >> 3 & 1) == 1);
                device.SupportAiVt = ((val >> 10 & 1) == 1);
            }
            return device;
        }
    }
}
