using NewClientWpf.Model;
using NewClientWpf.Modules.Record.View;
using Xunit;

namespace NewClientWpf.Modules.Record.Tests
{
    public class RecordRuleTests
    {
        [Fact]
        public void ToolBarCommandsReachThePlayerUnderTheNamesItHandles()
        {
            // Sent by RecordMultipleView and its view model, handled by PlayCtl and RecordView.
            Assert.Equal(VideoCmdEnum.Start, VideoCmdEnum.Play);
            Assert.Equal(VideoCmdEnum.StartAll, VideoCmdEnum.DrayPlay);
            Assert.Equal(VideoCmdEnum.StopAll, VideoCmdEnum.Stop);
            // The single stop is sent as Pause, which stops only the selected window.
            Assert.NotEqual(VideoCmdEnum.Pause, VideoCmdEnum.Stop);
            Assert.Equal(VideoCmdEnum.Clear, VideoCmdEnum.CloseCurrentPlay);
            Assert.Equal(VideoCmdEnum.ClearAll, VideoCmdEnum.CloseSelectedPlay);
            Assert.Equal(VideoCmdEnum.OpenVoice, VideoCmdEnum.VoiceOpen);
            Assert.Equal(VideoCmdEnum.CloseVoice, VideoCmdEnum.VoiceClose);
            Assert.Equal(VideoCmdEnum.Volume, VideoCmdEnum.VoiceFor);
            Assert.Equal(VideoCmdEnum.FastPlay, VideoCmdEnum.FastForword);
            Assert.Equal(VideoCmdEnum.SlowPlay, VideoCmdEnum.MoveForword);
            Assert.Equal(VideoCmdEnum.CurrentFlast, VideoCmdEnum.IFramePlay);
            Assert.Equal(VideoCmdEnum.Mask, VideoCmdEnum.Snapshot);
            Assert.Equal(VideoCmdEnum.FullSize, VideoCmdEnum.VedioFull);
            Assert.Equal(VideoCmdEnum.Size4, VideoCmdEnum.VedioFourToThree);
            Assert.Equal(VideoCmdEnum.Size16, VideoCmdEnum.VedioSixteenToNine);
        }

        [Fact]
        public void TheRecordMapStartsFromACopyOfTheUsersMapSettings()
        {
            // RecordMultipleView.InitlizeMap copies the user's map settings before turning its
            // tools off.
            var users = new UserMapConfigModel { MapType = 2, Longitude = 1135000000, Latitude = 225000000, Zoom = 12, ShowTool = true, ClickAble = true };
            var copy = new UserMapConfigModel();

            copy.MemberClone(users);
            copy.ShowTool = false;

            Assert.Equal(2, copy.MapType);
            Assert.Equal(1135000000, copy.Longitude);
            Assert.Equal(225000000, copy.Latitude);
            Assert.Equal(12, copy.Zoom);
            Assert.True(copy.ClickAble);
            Assert.True(users.ShowTool);
        }
    }
}
