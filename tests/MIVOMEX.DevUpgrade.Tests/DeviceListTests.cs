using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using MIVOMEX.DevUpgrade.CommonStructs;
using MIVOMEX.DevUpgrade.Extensions;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.DevUpgrade.Service;
using Xunit;

/// <summary>
/// The device list file the client hands over, read as App.LoadDevicesFromJson reads it.
/// </summary>
public class DeviceListTests
{
    private static DeviceManager Load(string json)
    {
        using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
        {
            var data = (DataObjModel)new DataContractJsonSerializer(typeof(DataObjModel)).ReadObject(ms);
            var manager = new DeviceManager();
            manager.LoadVehicles(data);
            return manager;
        }
    }

    [Fact]
    public void DevicesAndGroupsAreLoadedUnderTheirWireNames()
    {
        var manager = Load("{\"device\":[{\"id\":7,\"devIdNo\":\"10001\",\"online\":1,\"plateIdNo\":\"AB-123\",\"groupId\":3,\"icon\":2,\"devType\":7}," +
                           "{\"id\":8,\"devIdNo\":\"10001\",\"plateIdNo\":\"dup\"}],\"group\":[{\"id\":3,\"name\":\"Fleet\",\"parentId\":0}]}");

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
        var manager = Load("{\"device\":[{\"id\":1,\"devIdNo\":\"A1\",\"plateIdNo\":\"P1\"}]}");
        manager.LoadVehicles(new DataObjModel());

        Assert.Empty(manager.GetAllDevice());
        Assert.Empty(manager.GetAllGroup());
    }
}
