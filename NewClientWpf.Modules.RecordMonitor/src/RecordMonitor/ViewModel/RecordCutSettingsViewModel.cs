using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    /// <summary>
    /// The cut dialog of the record list: one time range over the ticked channels. Confirming asks
    /// for the part of every listed file of those channels that lies in the range, as the download
    /// time dialog does (VideoCode.TimeRecord); the parts go to the device's download folder.
    /// </summary>
    public class RecordCutSettingsViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IList<VideoFileModel> _files;

        public RecordCutSettingsViewModel(DateTime start, DateTime end, List<KeyValueModel> channels, string route, IList<VideoFileModel> files)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _files = files;
            TimeBegin = start;
            TimeEnd = end;
            Route = route;
            Channels = new ObservableCollection<CheckboxObj>(channels.Select(c => new CheckboxObj { Checked = true, Index = Convert.ToInt32(c.Value), Name = c.Name }));
            SureCommand = new DelegateCommand(OnSure);
            CancelCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseRecCutSettingsEvent>().Publish(null));
        }

        public ObservableCollection<CheckboxObj> Channels { get; private set; }

        /// <summary>Folder the cut parts are saved under.</summary>
        public string Route { get; private set; }

        private DateTime _timeBegin;
        public DateTime TimeBegin
        {
            get { return _timeBegin; }
            set { Set(() => TimeBegin, ref _timeBegin, value); }
        }

        private DateTime _timeEnd;
        public DateTime TimeEnd
        {
            get { return _timeEnd; }
            set { Set(() => TimeEnd, ref _timeEnd, value); }
        }

        public DelegateCommand SureCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }

        private void OnSure()
        {
            // Only the time of day counts, as in the other time dialogs.
            int begin = (int)TimeBegin.TimeOfDay.TotalSeconds;
            int end = (int)TimeEnd.TimeOfDay.TotalSeconds;
            if (end <= begin)
            {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("RecordLTimeError") });
                return;
            }
            var channels = Channels.Where(c => c.Checked).Select(c => c.Index).ToList();
            foreach (var file in _files.Where(f => channels.Contains(f.Chnanel) && f.FileBeginSec < end && f.FileEndSec > begin).ToList())
            {
                _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                {
                    Module = (int)ModuleInfo.Video,
                    Code = (int)VideoCode.TimeRecord,
                    Obj = Math.Max(begin, file.FileBeginSec) + "," + Math.Min(end, file.FileEndSec),
                    ExtendObj = file
                });
            }
            _eventAggregator.GetEvent<CloseRecCutSettingsEvent>().Publish(null);
        }
    }
}
