using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using NewClientWpf.Modules.Device.Model;
using Newtonsoft.Json;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The device list the tree writes for MIVOMEX.IvmsParamSet.exe and MIVOMEX.DevUpgrade.exe
    /// (DeviceTreeViewModel.GetCmdDevJsonData), read as each tool's App.LoadDevicesFromJson reads it.
    /// </summary>
    public class ToolHandOverTests
    {
        private static T Read<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        [Fact]
        public void BothToolsLoadTheTreesDevicesIntoTheirGroups()
        {
            var json = JsonConvert.SerializeObject(new CmdTransferParamModel
            {
                Devices = new List<DeviceTransferModel> { new DeviceTransferModel { Id = 7, DevId = "10001", DevType = 7, DevName = "AB-123", Online = 1, DevIcon = 2, GroupId = 3 } },
                Groups = new List<GroupTransferModel> { new GroupTransferModel { Id = 3, Name = "Fleet", ParentId = 0 } }
            });

            var paramSet = new MIVOMEX.ParamSet.DeviceManager();
            paramSet.LoadVehicles(Read<MIVOMEX.ParamSet.DataObjModel>(json));
            var device = paramSet.GetDevice("10001");
            Assert.Equal(new object[] { 7, "AB-123", 1, 2, 7 }, new object[] { device.Id, device.Name, device.Online, device.DevIcon, device.DevType });
            Assert.Same(device, paramSet.GetGroup(3).ChildNodes.Single());
            Assert.Equal("Fleet", paramSet.GetGroup(3).Name);

            var upgrade = new MIVOMEX.DevUpgrade.Service.DeviceManager();
            upgrade.LoadVehicles(Read<MIVOMEX.DevUpgrade.Model.DataObjModel>(json));
            var upgradeDevice = upgrade.GetDevice("10001");
            Assert.Equal(new object[] { 7, "AB-123", 1, 3 }, new object[] { upgradeDevice.Id, upgradeDevice.Name, upgradeDevice.Online, upgradeDevice.GroupId });
            Assert.Equal("Fleet", upgrade.GetAllGroup().Single(g => g.Id == 3).Name);
        }
    }
}
