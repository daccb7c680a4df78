using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The polling list of the device tree: each user's polling groups are kept in the module's
    /// settings, and a channel the device no longer has leaves its group when the list is read.
    /// The PTZ panel's preset buttons send their commands for the previewed channel.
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

        [Fact]
        public void PtzPresetButtonsSendTheirOwnCommandsWithThePresetNumber()
        {
            DeviceManager.Instance.AddDevice(new DeviceModel { DevID = "ptz-1", ChannelNum = 4, DevType = 1, IOnline = 1 });
            var network = new Recorder(typeof(INetworkService));
            var events = new EventAggregator();
            var vm = new VehiclePtzViewModel(null, events, (INetworkService)network.GetTransparentProxy(),
                (IUserLogService)new Recorder(typeof(IUserLogService)).GetTransparentProxy(), new AppGlobalData());
            events.GetEvent<ShowPtzStatusEvent>().Publish(new SetPtzParam { DevId = "ptz-1", Chn = 2 });
            vm.PresetPoint = 5;

            vm.SetPtzCommand.Execute(null);
            vm.InvokeCommand.Execute(null);
            vm.DeleteCommand.Execute(null);
            // Arguments of MCSendPtz: device, channel, command, speed, param.
            Assert.Equal(new[] { "2,22,5", "2,21,5", "2,23,5" }, network.Calls.Select(a => a[1] + "," + a[2] + "," + a[4]));
        }

        [Fact]
        public void JtLensButtonsSendTheControlCodeOfTheirOwnAction()
        {
            DeviceManager.Instance.AddDevice(new DeviceModel { DevID = "ptz-jt-1", ChannelNum = 4, DevType = 1, IOnline = 1, IsJtDev = true });
            var jt808 = new Recorder(typeof(IJt808NetService));
            var events = new EventAggregator();
            var vm = new VehiclePtzViewModel((IJt808NetService)jt808.GetTransparentProxy(), events,
                (INetworkService)new Recorder(typeof(INetworkService)).GetTransparentProxy(),
                (IUserLogService)new Recorder(typeof(IUserLogService)).GetTransparentProxy(), new AppGlobalData());
            events.GetEvent<ShowPtzStatusEvent>().Publish(new SetPtzParam { DevId = "ptz-jt-1", Chn = 2 });

            vm.FocalUpCommand.Execute(null);
            vm.FocalDownCommand.Execute(null);
            vm.FocalBackCommand.Execute(null);
            vm.FocalFrontCommand.Execute(null);
            vm.ApertureUpCommand.Execute(null);
            vm.ApertureDownCommand.Execute(null);
            // Control codes: 1 focus, 5 zoom, 2 aperture.
            Assert.Equal(new[] { 1, 1, 5, 5, 2, 2 }, jt808.Calls.Select(a => ((SetDevPtzRequest)a[0]).PtzParams.CtrlCode));
        }

        /// <summary>Keeps the arguments of each call on the interface and returns 0 where a value is returned.</summary>
        private class Recorder : RealProxy
        {
            public readonly List<object[]> Calls = new List<object[]>();

            public Recorder(Type type) : base(type)
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.Args);
                return new ReturnMessage(((MethodInfo)call.MethodBase).ReturnType == typeof(void) ? null : (object)0, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }
    }
}
