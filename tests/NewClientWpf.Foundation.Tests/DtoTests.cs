using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using Xunit;

public class DtoTests
{
    private static byte[] Bytes(string text, int size)
    {
        var buffer = new byte[size];
        Encoding.UTF8.GetBytes(text, 0, text.Length, buffer, 0);
        return buffer;
    }

    [Fact]
    public void StatusReplyBecomesVehicleStateInNativeUnits()
    {
        // The reply DeviceManager reads with DataContractJsonSerializer after a status query.
        const string json = "{\"result\":0,\"data\":[{\"devIDNO\":\"10001\",\"online\":1,\"state\":{" +
            "\"dateTime\":\"2024-05-01 10:20:30\",\"angle\":90,\"speed\":45.6,\"mileage\":12.345,\"fuel\":3.2," +
            "\"loc\":{\"lng\":113.5,\"lat\":22.25}," +
            "\"ivmsStatus\":{\"status0\":8195,\"status1\":20971520,\"status2\":7,\"status3\":9}," +
            "\"info16Chs\":{\"enableStatus\":1,\"extStatus0\":2,\"extStatus1\":3,\"extDiskStatus\":4,\"ioStatus\":5,\"extDiskType\":6}}}]}";
        var reply = (DevStatusObjDataModel)new DataContractJsonSerializer(typeof(DevStatusObjDataModel))
            .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));

        var state = VehicleStateDto.ConvertDto(reply.datas[0]);

        Assert.Equal("10001", state.DevId);
        Assert.Equal(456u, state.Speed);
        Assert.Equal(12345u, state.LiCheng);
        Assert.Equal(32u, state.YouLiang);
        Assert.Equal(113500000, state.Longitude);
        Assert.Equal(22250000, state.LastValidLatitude);
        Assert.Equal(new DateTime(2024, 5, 1, 10, 20, 30), state.LastValidGpsTime);
        // status0 = bits 0, 1, 13; status1 = bits 22, 24.
        Assert.Equal(new uint[] { 1, 1, 1, 0, 1, 0, 1 }, new[] { state.GpsStatus, state.AccSattus, state.SleepState,
            state.OperationState, state.OilStatus, state.ElectricStatus, state.DoorLockStatus });
        Assert.Equal(new uint[] { 8195, 20971520, 7, 9, 1, 2, 3, 4, 5, 6 }, state.uiStatus);
    }

    [Fact]
    public void PushedStateKeepsTheLastValidFixOnlyWhenTheGpsBitIsSet()
    {
        var gps = new GPSVehicleGps_S
        {
            Time = new GPSTime_S { ucYear = 24, ucMonth = 5, ucDay = 1, ucHour = 10 },
            Longitude = 113500000, Latitude = 22250000, uiSpeed = 456, uiStatus = new uint[] { 3, 0, 0, 0 }
        };
        var valid = VehicleStateDto.ConvertDto(new GPSVehicleState_S { szDevIDNO = Bytes("10001", 32), Gps = gps });
        gps.uiStatus = new uint[] { 2, 0, 0, 0 };
        var invalid = VehicleStateDto.ConvertDto(new GPSVehicleState_S { szDevIDNO = Bytes("10001", 32), Gps = gps });

        Assert.Equal("10001", valid.DevId);
        Assert.Equal(456u, valid.Speed);
        Assert.Equal(1u, valid.AccSattus);
        Assert.Equal(113500000, valid.LastValidLongitude);
        Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), valid.LastValidGpsTime);
        Assert.Equal(113500000, invalid.Longitude);
        Assert.Equal(0, invalid.LastValidLongitude);
    }

    [Fact]
    public void GroupNameRunsIntoRemarksAndSelfParentIsRoot()
    {
        var name = Bytes("0123456789012345678901234567890", 32);
        name[31] = (byte)'X';
        var group = DevGroupDto.ConvertDto(new GPSDEVGroup_S
        {
            nID = 7, nParent = 7, szName = name, szRemarks = Bytes("Depot", 64)
        });

        Assert.Equal(0, group.nParent);
        Assert.Equal("0123456789012345678901234567890Depot", group.Name);
    }

    [Fact]
    public void MarkerPointsAreReadBehindTheStructure()
    {
        var marker = new GPSMapMarkerEx_S
        {
            nID = 5, nMarkerType = 10, nType = 2, szName = Bytes("Yard", 32), szColor = Bytes("FF0000", 10),
            szRemark = Bytes("", 64), szReserve = new byte[64], nExtinguisherNum = 300, nRadius = 0, nLngLatCount = 2
        };
        int size = Marshal.SizeOf<GPSMapMarkerEx_S>();
        var ptr = Marshal.AllocHGlobal(size + 2 * Marshal.SizeOf<GPSLngLat_S>());
        try
        {
            Marshal.StructureToPtr(marker, ptr, false);
            Marshal.StructureToPtr(new GPSLngLat_S { Lng = 113.5f, Lat = 22.25f }, ptr + size, false);
            Marshal.StructureToPtr(new GPSLngLat_S { Lng = 114f, Lat = 23f }, ptr + size + 8, false);

            var model = MarkerDto.ConvertExDto(ptr);

            Assert.Equal("Yard", model.MarkerName);
            Assert.Equal("113.500000,114.000000", model.Longitude);
            Assert.Equal("22.250000,23.000000", model.Latitude);
            // A circle without nRadius takes its radius from the extinguisher count.
            Assert.Equal(300u, model.Radius);
        }
        finally
        {
            Marshal.FreeHGlobal(ptr);
        }
    }

    [Fact]
    public void MotionSettingsComeBackAsTheDeviceSentThem()
    {
        var native = new GPSMotionParam_S { nMask = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, bEnable = 1, nSensitive = 2 };

        var model = MotionDetectionDto.ConvertDto(native);
        var back = MotionDetectionDto.ConvertOtD(model);

        Assert.Equal("1", model.Enable);
        Assert.Equal("2", model.Sensitive);
        Assert.Equal(native.nMask, back.nMask);
        Assert.Equal(1, back.bEnable);
        Assert.Equal(2, back.nSensitive);
    }
}
