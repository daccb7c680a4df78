/*
 * Converts a GPSDeviceStatus_S status record into a DevStatusModel, reading its nested device,
 * WLAN, Wi-Fi and disk sub-structures. Byte-array text is decoded through
 * CommonHelper.GetStringFromBytes and numbers are copied as they are. The exception is
 * bTimeZoneValid, where only the value 1 counts as true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.DTO {
    public static class DevStatusDto {

        public static DevStatusModel ConvertDto(GPSDeviceStatus_S entity) {
            // The DevInfo, WlanInfo and WifiInfo blocks are nested object initialisers. They set
            // properties on the objects the DevStatusModel constructor already created instead of
            // assigning new ones, so those sub-objects must be non-null after construction or this
            // throws NullReferenceException.
            var dev = new DevStatusModel {
                VideoLost = entity.nVideoLost,
                Record = entity.nRecord,
                Reserve = entity.nReserve,
                L3GFlow = entity.l3GFlow,
                L4GFlow = entity.l4GFlow,
                VideoTran = entity.nVideoTran,
                DevInfo = {
                    DevIdNo = CommonHelper.GetStringFromBytes(entity.DevInfo.szDevIDNO),
                    DevType = entity.DevInfo.sDevType,
                    AudioCodec = entity.DevInfo.cAudioCodec,
                    ChNum = entity.DevInfo.cChanNum,
                    DiskNum = entity.DevInfo.cDiskNum,
                    DiskType = entity.DevInfo.cDiskType,
                    FactoryDevType = entity.DevInfo.cFactoryDevType,
                    FactoryType = entity.DevInfo.cFactoryType,
                    PlateColor = entity.DevInfo.cPlateColor,
                    PlateNumber = CommonHelper.GetStringFromBytes(entity.DevInfo.cPlateNumber),
                    PlateUnicode = entity.DevInfo.cPlateUnicode,
                    ProtocolType = entity.DevInfo.cProtocol,
                    SerialNumber=CommonHelper.GetStringFromBytes(entity.DevInfo.sSerialNumber),
                    TimeZone = entity.DevInfo.cTimeZone,
                    TimeZoneValid = entity.DevInfo.bTimeZoneValid == 1,
                    Version = CommonHelper.GetStringFromBytes(entity.DevInfo.sVersion)
                },
                WlanInfo = {
                    WLanActive = entity.WLanInfo.nWLanActive,
                    WLanAddr = CommonHelper.GetStringFromBytes(entity.WLanInfo.szWLanAddr),
                    WLanQuantity = entity.WLanInfo.nWLanQuantity,
                    WLanType = entity.WLanInfo.nWLanType
                },
                WifiInfo = {
                    WifiAP = CommonHelper.GetStringFromBytes(entity.WifiInfo.szWifiAP),
                    WifiActive = entity.WifiInfo.nWifiActive,
                    WifiAddr = CommonHelper.GetStringFromBytes(entity.WifiInfo.szWifiAddr),
                    WifiQuantity = entity.WifiInfo.nWifiQuantity
                }
            };
            // One GpsDiskInfoModel is made per entry of entity.DiskInfo, keeping total volume,
            // left volume and disk type. Select throws ArgumentNullException if DiskInfo is null.
            var diskInfos = entity.DiskInfo.Select(disk => new GpsDiskInfoModel {
                AllVolume = disk.nAllVolume,
                DiskType = disk.nDiskType,
                LeftVolume = disk.nLeftVolume
            }).ToList();
            // DiskInfo is appended to, not replaced, so the constructor must have created the
            // list. An empty disk array skips AddRange and leaves the list as constructed.
            if (diskInfos.Any()) {
                dev.DiskInfo.AddRange(diskInfos);
            }
            return dev;
        }

    }
}
