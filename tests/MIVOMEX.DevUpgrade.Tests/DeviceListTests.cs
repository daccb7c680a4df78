using System.Collections.Generic;
using System.Linq;
using MIVOMEX.DevUpgrade.CommonStructs;
using MIVOMEX.DevUpgrade.Extensions;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Service;
using Xunit;

/// <summary>
/// The device list the client hands over, as App.LoadDevicesFromJson hands it to the device
/// manager (App itself derives from the WPF Application, which does not load here).
/// </summary>
public class DeviceListTests
{
    [Fact]
    public void DevicesAndGroupsBecomeTreeNodes()
    {
        var manager = new DeviceManager();
        manager.LoadVehicles(new DataObjModel
        {
            Devices = new List<DeviceDataModel>
            {
                new DeviceDataModel { Id = 7, DevId = "10001", Online = 1, PlateNo = "AB-123", GroupId = 3, DevIcon = 2, DevType = 7 },
                new DeviceDataModel { Id = 8, DevId = "10001", PlateNo = "dup" }
            },
            Groups = new List<GroupDataModel> { new GroupDataModel { Id = 3, Name = "Fleet" } }
        });

        var dev = manager.GetDevice("10001");
        Assert.Equal("AB-123", dev.Name);
        Assert.Equal("AB-123(10001)", dev.DevNameID);
        Assert.Equal(7, dev.Id);
        Assert.Equal(3, dev.GroupId);
        Assert.Equal(1, dev.Online);
        // The tree drops devices whose NodeType equals its filter (0 by default).
        Assert.Equal(NodeTypeEnum.Device, dev.NodeType);
        Assert.True(dev.IsJtDev());
        // A repeated device id keeps the first device.
        Assert.Single(manager.GetAllDevice());
        Assert.Equal("Fleet", manager.GetAllGroup().Single(g => g.Id == 3).Name);
        Assert.Null(manager.GetDevice("unknown"));
    }

    [Fact]
    public void ReloadReplacesAndMissingListsAreEmpty()
    {
        var manager = new DeviceManager();
        manager.LoadVehicles(new DataObjModel { Devices = new List<DeviceDataModel> { new DeviceDataModel { Id = 1, DevId = "A1", PlateNo = "P1" } } });
        manager.LoadVehicles(new DataObjModel());

        Assert.Empty(manager.GetAllDevice());
        Assert.Empty(manager.GetAllGroup());
    }
}
