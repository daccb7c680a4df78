using NewClientWpf.Model;
using NewClientWpf.Modules.Video.WinformCtl;
using NewClientWpf.Service;
using Xunit;

namespace NewClientWpf.Modules.Video.Tests
{
    /// <summary>
    /// A live video window (the Windows Forms VideoCtl, without the native player): which channel
    /// it holds and how it comes back from the last session.
    /// </summary>
    public class VideoWindowTests : IClassFixture<XDisplay>
    {
        public VideoWindowTests(XDisplay display)
        {
            TestServices.Install();
            DeviceManager.Instance.AddDevice(new DeviceModel { DevID = "video-1", VechileNo = "PLATE 1", ChannelNum = 2, Channels = new[] { "Front", "Cabin" } });
        }

        [Fact]
        public void AWindowIsFoundByTheDeviceChannelAndStreamItPlays()
        {
            var window = new VideoCtl();
            // An empty window holds nothing.
            Assert.False(window.IsThisPlay(new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 1 }));

            window.PlayInfoModel = new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 1, PlayType = 0 };
            // The tree asks again for the same channel on the same stream, as a new request with
            // its own play type: it is this window, which takes the play type.
            Assert.True(window.IsThisPlay(new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 1, PlayType = 2, Ticks = 5 }));
            Assert.Equal(2, window.PlayInfoModel.PlayType);
            // The other stream or another channel is not.
            Assert.False(window.IsThisPlay(new PlayInfoModel { DevID = "video-1", Channel = 1, SteamMode = 0 }));
            Assert.False(window.IsThisPlay(new PlayInfoModel { DevID = "video-1", Channel = 0, SteamMode = 1 }));
            // Any channel of the device counts when a whole device is opened.
            Assert.True(window.IsInThisDevPlay(new PlayInfoModel { DevID = "video-1", Channel = 0 }));
            Assert.False(window.IsInThisDevPlay(new PlayInfoModel { DevID = "video-2", Channel = 1 }));
        }

        [Fact]
        public void AWindowFromTheLastSessionWaitsStoppedUnderItsVehicleAndChannel()
        {
            var window = new VideoCtl();
            string title = null;
            window.SetTitle = (text, clearAlarm) => title = text;

            window.RecoverPlayStatus(new PlayInfoModel { DevID = "video-1", Channel = 1 });

            Assert.Equal(PlayStatuEnum.Stop, window._playStatu);
            Assert.Equal("PLATE 1 - Cabin", title);
            Assert.Equal(1, window.PlayInfoModel.Channel);
        }
    }
}
