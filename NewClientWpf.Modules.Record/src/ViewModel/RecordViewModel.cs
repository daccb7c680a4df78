using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using NewClientWpf.Controls.UserControls.GifImage;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Model.Enums;
using NewClientWpf.Modules.Record.WinformCtl;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using static NewClientWpf.Apis.MediaNetLIB;

namespace NewClientWpf.Modules.Record.ViewModel
{
    /// <summary>
    /// View model of one record pane (RecordView): which file of an opened recording the pane
    /// shows (the one at PlayerIndex), its title and time span, and the play and download
    /// positions that its player control reports, in milliseconds from the file start. Moving
    /// the position slider asks the player to seek there.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RecordViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Set while the pane itself moves the slider, so only a user's move seeks.
        /// </summary>
        private bool _updatingPosition;

        [ImportingConstructor]
        public RecordViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // On the UI thread: the player control handles the same open command first on the
            // publisher thread, and it clears its file name before it plays, so the name is set
            // on it afterwards.
            _eventAggregator.GetEvent<DataEvent>().Subscribe(OnDataEvent, ThreadOption.UIThread);
        }

        public PlayCtl CurrPlayCtl { get; set; }

        public GifImage LoadingGif { get; set; }

        public int PlayerIndex { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// The file name of the recording this pane plays, as the record list names it.
        /// </summary>
        private string _playFileName;
        public string PlayFileName
        {
            get { return _playFileName; }
            set { Set(() => PlayFileName, ref _playFileName, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        private string _beginTimeStr;
        public string BeginTimeStr
        {
            get { return _beginTimeStr; }
            set { Set(() => BeginTimeStr, ref _beginTimeStr, value); }
        }

        private string _endTimeStr;
        public string EndTimeStr
        {
            get { return _endTimeStr; }
            set { Set(() => EndTimeStr, ref _endTimeStr, value); }
        }

        /// <summary>
        /// Length of the file in milliseconds.
        /// </summary>
        private double _maxValue;
        public double MaxValue
        {
            get { return _maxValue; }
            set { Set(() => MaxValue, ref _maxValue, value); }
        }

        /// <summary>
        /// Downloaded part of the file in milliseconds.
        /// </summary>
        private double _downValue;
        public double DownValue
        {
            get { return _downValue; }
            set { Set(() => DownValue, ref _downValue, value); }
        }

        /// <summary>
        /// Play position in milliseconds from the file start. A value set by the slider seeks.
        /// </summary>
        private double _playValue;
        public double PlayValue
        {
            get { return _playValue; }
            set
            {
                if (Set(() => PlayValue, ref _playValue, value) && !_updatingPosition && !string.IsNullOrEmpty(PlayFileName))
                {
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataModule.RecordPlay,
                        Code = (int)DataCode.AvPlayBackSetTime,
                        CodeValue = (int)value,
                        ExtendObj = PlayFileName
                    });
                }
            }
        }

        /// <summary>
        /// The player's play button started the video file again from its start.
        /// </summary>
        public void RestartPaly(GPSFile_S file)
        {
            Show(file.ToVedioFile(true, true), 0);
        }

        /// <summary>
        /// The player's play button started the dat file again.
        /// </summary>
        public void RestartDatPaly(GPSFileDat_S file)
        {
            Show(ModelHelper.DatToVedioFile(file, true, true, false), 0);
        }

        public void RefreshBackground(int theme)
        {
            CurrPlayCtl?.RefreshBackground(theme);
        }

        private void OnDataEvent(DataObj data)
        {
            if (data.Module == (int)DataModule.RecordInfo && data.Code == (int)DataCode.RecordInfoOpenFile)
            {
                OnOpenFiles(data.Obj, data.ExtendObj);
                return;
            }
            if (data.Module != (int)DataModule.RecordPlay || string.IsNullOrEmpty(PlayFileName)
                || data.ExtendObj == null || data.ExtendObj.ToString() != PlayFileName)
            {
                return;
            }
            if (data.Code == (int)DataCode.AvPlayBackTime)
            {
                ShowLoading(false);
                SetPosition(() => PlayValue = data.CodeValue);
            }
            else if (data.Code == (int)DataCode.AvPlayBackDown)
            {
                DownValue = data.CodeValue;
            }
            else if (data.Code == (int)DataCode.RecordPlayStop)
            {
                ShowLoading(false);
            }
        }

        /// <summary>
        /// Each pane shows the file at its own PlayerIndex; a pane beyond the list is emptied,
        /// as its player is.
        /// </summary>
        private void OnOpenFiles(object files, object extend)
        {
            // A start offset in seconds comes with the 1078 play settings.
            var startSec = extend is RecordPlaySetObj_1078 playSet ? playSet.StartSec : 0;
            VideoFileModel file = null;
            if (files is GPSFile_S single)
            {
                files = new List<GPSFile_S> { single };
            }
            if (files is List<GPSFile_S> videoFiles)
            {
                if (PlayerIndex < videoFiles.Count) file = videoFiles[PlayerIndex].ToVedioFile(true, true);
            }
            else if (files is List<GPSFileDat_S> datFiles)
            {
                if (PlayerIndex < datFiles.Count) file = ModelHelper.DatToVedioFile(datFiles[PlayerIndex], true, true, false);
            }
            else
            {
                return;
            }
            if (file == null)
            {
                Clear();
                return;
            }
            Show(file, startSec);
        }

        private void Show(VideoFileModel file, int startSec)
        {
            var device = DeviceManager.Instance.GetDevice(file.DevIDNO);
            var channels = device?.Channels;
            var channelName = channels != null && file.Chnanel >= 0 && file.Chnanel < channels.Length
                ? channels[file.Chnanel]
                : string.Format("CH{0}", file.Chnanel + 1);
            Title = (device?.DevName ?? file.DevIDNO) + " " + channelName;
            BeginTimeStr = file.StrStartTime;
            EndTimeStr = file.StrEndTime;
            PlayFileName = file.FileName;
            if (CurrPlayCtl != null)
            {
                CurrPlayCtl.PlayFileName = file.FileName;
            }
            SetPosition(() =>
            {
                MaxValue = file.AllSeconds * 1000.0;
                DownValue = 0;
                PlayValue = Math.Max(startSec, 0) * 1000.0;
            });
            ShowLoading(true);
        }

        private void Clear()
        {
            PlayFileName = string.Empty;
            Title = string.Empty;
            // The pane's slider reads the begin time as a date; null reads as no date.
            BeginTimeStr = null;
            EndTimeStr = string.Empty;
            SetPosition(() =>
            {
                PlayValue = 0;
                DownValue = 0;
                MaxValue = 0;
            });
            ShowLoading(false);
        }

        private void SetPosition(Action update)
        {
            _updatingPosition = true;
            try
            {
                update();
            }
            finally
            {
                _updatingPosition = false;
            }
        }

        private void ShowLoading(bool show)
        {
            if (LoadingGif != null)
            {
                LoadingGif.Visibility = show ? Visibility.Visible : Visibility.Hidden;
            }
        }
    }
}
