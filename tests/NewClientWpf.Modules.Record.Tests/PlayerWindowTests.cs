using System.Collections.Generic;
using NewClientWpf.Data;
using NewClientWpf.Model;
using NewClientWpf.Model.Events.PayloadEvents;
using NewClientWpf.Modules.Record.Enums;
using NewClientWpf.Modules.Record.WinformCtl;
using NewClientWpf.PubStubEvents;
using Xunit;

namespace NewClientWpf.Modules.Record.Tests
{
    /// <summary>
    /// The record player windows (the Windows Forms PlayCtl, without the native player) as the
    /// play bar and the record list command them through the event aggregator. (The tool bar's
    /// RecordCmdEvent handler also opens the WPF mosaic dialog, so it can't run under Mono.)
    /// </summary>
    public class PlayerWindowTests : IClassFixture<XDisplay>
    {
        private readonly PlayCtl _selected;
        private readonly PlayCtl _other;

        public PlayerWindowTests(XDisplay display)
        {
            TestServices.Install();
            _selected = NewWindow(0, true);
            _other = NewWindow(1, false);
        }

        private static PlayCtl NewWindow(int index, bool selected)
        {
            var window = new PlayCtl { Index = index, IsSelected = selected };
            // Creating the control raises Load, where it subscribes to the commands.
            window.CreateControl();
            return window;
        }

        private static void Data(int module, int code, int codeValue = 0, object obj = null)
        {
            TestServices.EventAggregator.GetEvent<DataEvent>().Publish(new DataObj { Module = module, Code = code, CodeValue = codeValue, Obj = obj });
        }

        [Fact]
        public void PauseContinueAndSyncOfThePlayBarReachEveryWindow()
        {
            Data((int)DataEventEnum.Play, (int)PlayDataEnum.ControlPause);
            Assert.Equal(PlayStatuEnum.Pause, _selected._playStatuEnum);
            Assert.Equal(PlayStatuEnum.Pause, _other._playStatuEnum);

            Data((int)DataEventEnum.Play, (int)PlayDataEnum.ControlContinue);
            Assert.Equal(PlayStatuEnum.Play, _other._playStatuEnum);

            Data((int)DataEventEnum.Play, (int)PlayDataEnum.SyncPlay, 0);
            Assert.False(_selected.UseSyncPlay);
            Assert.False(_other.UseSyncPlay);
            Data((int)DataEventEnum.Play, (int)PlayDataEnum.SyncPlay, 1);
            Assert.True(_other.UseSyncPlay);
        }

        [Fact]
        public void TheKeyFrameButtonTogglesBetweenKeyFramesAndAllFrames()
        {
            // From all frames the tool bar asks for key frames only, and back.
            Assert.Equal(PlayIFrameEnum.ALL, _selected._playIFrameEnum);
            Data((int)DataEventEnum.Play, (int)PlayDataEnum.IFrameNone);
            Assert.NotEqual(PlayIFrameEnum.ALL, _selected._playIFrameEnum);

            Data((int)DataEventEnum.Play, (int)PlayDataEnum.IFrameAll);
            Assert.Equal(PlayIFrameEnum.ALL, _selected._playIFrameEnum);
        }

        [Fact]
        public void AWindowBeyondTheOpenedFilesIsEmptied()
        {
            _other.PlayFileName = "/mnt/old.264";
            var files = new List<GPSFile_S> { new GPSFile_S { nChn = 0 } };

            // The record list opens one file: the second window has none and is cleared.
            Data((int)DataEventEnum.SpecialDataType, (int)RecordListDataEnum.RecordListItemDoubleClickEvent, 0, files);

            Assert.Equal(string.Empty, _other.PlayFileName);
            Assert.Equal(PlayStatuEnum.Clear, _other._playStatuEnum);
            Assert.False(_other.pcbPlay.Visible);
        }
    }
}
