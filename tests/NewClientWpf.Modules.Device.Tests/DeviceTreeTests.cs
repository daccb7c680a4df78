using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.Service;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The polling list of the device tree: each user's polling groups are kept in the module's
    /// settings, and a channel the device no longer has leaves its group when the list is read.
    /// </summary>
    public class DeviceTreeTests
    {
        [Fact]
        public void PollingGroupsAreKeptPerUserAndLoseChannelsTheDeviceNoLongerHas()
        {
            DeviceManager.Instance.AddDevice(new DeviceModel { DevID = "polling-1", ChannelNum = 4 });
            Settings.Default.PollingListJson = "";
            SettingManager.Init();
            var groups = SettingManager.GetPollingGroupByUserName("polling-user");
            Assert.Empty(groups);

            var group = new PollingGroupModel { Name = "front cameras" };
            group.Childs.Add(new PollingGroupModel { IsChannel = true, DevID = "polling-1", ChannelID = 3 });
            group.Childs.Add(new PollingGroupModel { IsChannel = true, DevID = "polling-1", ChannelID = 4 });
            group.Childs.Add(new PollingGroupModel { IsChannel = true, DevID = "unknown-device", ChannelID = 9 });
            groups.Add(group);
            SettingManager.Save();

            SettingManager.Init();
            Assert.Empty(SettingManager.GetPollingGroupByUserName("another-user"));
            var saved = Assert.Single(SettingManager.GetPollingGroupByUserName("polling-user"));
            Assert.Equal("front cameras", saved.Name);
            // Channel 4 of a 4-channel device is gone; an unknown device keeps its channel.
            Assert.Equal(new uint[] { 3, 9 }, saved.Childs.Select(c => c.ChannelID));
        }
    }
}
