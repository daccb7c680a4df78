using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Modules.RecordMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.RecordMonitor.Tests
{
    /// <summary>
    /// The record list's time dialogs as the list opens them: what a confirmed choice asks of the
    /// download list (RecordMonitorViewModel.PartialDownload) and of the player.
    /// </summary>
    public class RecordDialogTests
    {
        private readonly List<DataObj> _partRequests = new List<DataObj>();
        private int _closed;

        public RecordDialogTests()
        {
            TestServices.Install();
            TestServices.EventAggregator.GetEvent<DataEvent>().Subscribe(d =>
            {
                if (d.Module == (int)ModuleInfo.Video && d.Code == (int)VideoCode.TimeRecord) _partRequests.Add(d);
            }, true);
            TestServices.EventAggregator.GetEvent<CloseEvent>().Subscribe(p => _closed++, true);
            TestServices.EventAggregator.GetEvent<CloseRecCutSettingsEvent>().Subscribe(p => _closed++, true);
        }

        private static DateTime At(int hour, int minute) => new DateTime(1970, 1, 1, hour, minute, 0);

        [Fact]
        public void ADownloadTimeChoiceAsksForThatPartOfTheFileInTheChosenFormat()
        {
            // A file of 10:00-11:00 (seconds of the day), as DownLoadFile opens the dialog.
            var vm = new SelectedDtViewModel("dev1", 36000, 39600);
            var file = new VideoFileModel { FileName = "/mnt/rec/ch1.264" };
            vm.SelectVideoFile = file;
            vm.TimeBegin = At(10, 15);
            vm.TimeEnd = At(10, 45);
            vm.IsAviFormat = true;
            // The two formats exclude each other.
            vm.IsMp4Format = true;

            vm.SureCommand.Execute();

            var request = Assert.Single(_partRequests);
            Assert.Equal("36900,38700", request.Obj);
            Assert.Same(file, request.ExtendObj);
            Assert.True(file.IsDownLoadMp4);
            Assert.False(file.IsDownLoadAvi);
            Assert.Equal(1, _closed);
            Assert.Equal(System.Windows.Forms.DialogResult.OK, vm.CurrDialogResult);
        }

        [Fact]
        public void AFileRunningPastMidnightIsAskedForUpToItsEnd()
        {
            // 23:00 to 01:00 of the next day, which the list passes as 82800 to 90000.
            var vm = new SelectedDtViewModel("dev1", 82800, 90000) { SelectVideoFile = new VideoFileModel() };

            vm.SureCommand.Execute();

            Assert.Equal("82800,90000", Assert.Single(_partRequests).Obj);
        }

        [Fact]
        public void APlaybackTimeChoiceInsideTheFileIsConfirmed()
        {
            // RemotePlay sets the file's span first, then the user narrows it.
            var vm = new SetPlayBackWindowViewModel(TestServices.EventAggregator);
            vm.DtTimeBegin = new DateTime(2024, 5, 1, 10, 0, 0);
            vm.DtTimeEnd = new DateTime(2024, 5, 1, 11, 0, 0);
            vm.DtTimeBegin = new DateTime(2024, 5, 1, 10, 10, 0);
            vm.DtTimeEnd = new DateTime(2024, 5, 1, 11, 0, 0);

            vm.SureCommand.Execute();

            Assert.Equal(System.Windows.Forms.DialogResult.OK, vm.CurrDialogResult);
            Assert.Equal(1, _closed);
        }

        [Fact]
        public void ACutAsksForThePartOfEveryListedFileOfTheTickedChannels()
        {
            var files = new ObservableCollection<VideoFileModel>
            {
                new VideoFileModel { Chnanel = 0, FileBeginSec = 36000, FileEndSec = 37800 },
                new VideoFileModel { Chnanel = 0, FileBeginSec = 37800, FileEndSec = 39600 },
                new VideoFileModel { Chnanel = 0, FileBeginSec = 39600, FileEndSec = 41400 },
                new VideoFileModel { Chnanel = 1, FileBeginSec = 36000, FileEndSec = 39600 },
                new VideoFileModel { Chnanel = 2, FileBeginSec = 36000, FileEndSec = 39600 },
            };
            var channels = new List<KeyValueModel>
            {
                new KeyValueModel { Name = "CH1", Value = "0" },
                new KeyValueModel { Name = "CH2", Value = "1" },
                new KeyValueModel { Name = "CH3", Value = "2" },
            };
            var vm = new RecordCutSettingsViewModel(DateTime.Today.AddHours(10).AddMinutes(20), DateTime.Today.AddHours(10).AddMinutes(40), channels, "rec", files);
            vm.Channels.Single(c => c.Index == 2).Checked = false;

            vm.SureCommand.Execute();

            // 10:20-10:40 cut from each file it falls in; the file after it and channel 3 are left.
            Assert.Equal(new[] { "37200,37800", "37800,38400", "37200,38400" }, _partRequests.Select(r => r.Obj));
            Assert.Equal(new[] { files[0], files[1], files[3] }, _partRequests.Select(r => r.ExtendObj));
            Assert.Equal(1, _closed);
        }
    }
}
