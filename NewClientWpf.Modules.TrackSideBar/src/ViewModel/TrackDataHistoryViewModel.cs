/*
 * Shows the current user's cached track-data files in a dialog and lets the user select, delete or
 * play one, or open its folder in Explorer. OnLoaded sets IsBusy and scans the cache folder on a
 * background task. Each file becomes a record holding its name, path and creation time, and the
 * records are added to TrackHistorys on the UI thread. Selecting a record stores it in
 * CurrentItem, which confirm, delete and open-folder act on. Playing and confirming publish
 * PlayTrackHistoryEvent with the file path, and every action except delete also publishes
 * CloseTrackHistoryEvent to close the dialog.
 */
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using CommonServiceLocator;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace NewClientWpf.Modules.TrackSideBar.ViewModel
{
    public class TrackDataHistoryViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Resolved from the service locator in the constructor and used to publish both the play
        /// and close events.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        public TrackDataHistoryViewModel()
        {
            this.Title = ResourceHelper.FindKey("TrackDataHistoryTitle");
            _eventAggregator =  ServiceLocator.Current.GetInstance<IEventAggregator>();
            TrackHistorys = new ObservableCollection<TrackDataHistoryModel>();
            InitCommand();
        }

        public ObservableCollection<TrackDataHistoryModel> TrackHistorys { get; }
        /// <summary>
        /// Set by SelectTrackRecordCommand. While it is null, confirm and delete do nothing, and
        /// open-folder only closes the dialog.
        /// </summary>
        public TrackDataHistoryModel CurrentItem { get; set; }

        public ICommand ConfirmCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand SelectTrackRecordCommand { get; private set; }
        public ICommand PlaySelectedTrackHistoryCommand { get; private set; }
        public ICommand OpenDirctoryCommand { get; private set; }
        private void InitCommand()
        {
            this.ConfirmCommand = new DelegateCommand(OnConfirm);
            this.DeleteCommand = new DelegateCommand(OnDelete);
            this.CancelCommand = new DelegateCommand(OnCancel);
            this.SelectTrackRecordCommand = new DelegateCommand<TrackDataHistoryModel>(OnSelectTrackRecord);
            this.PlaySelectedTrackHistoryCommand = new DelegateCommand<TrackDataHistoryModel>(OnPlaySelectedTrackHistory);
            this.OpenDirctoryCommand = new DelegateCommand<TrackDataHistoryModel>(OnOpenDirctory);
        }

        private void OnPlaySelectedTrackHistory(TrackDataHistoryModel record)
        {
            if (record==null)
            {
                return;
            }
            // Publishing runs on a worker thread, so the close event below is published without
            // waiting for play subscribers to finish.
            Task.Factory.StartNew(() =>
            {
                _eventAggregator.GetEvent<PlayTrackHistoryEvent>().Publish(record.FilePath);
            });
            OnCancel();
        }

        private void OnOpenDirctory(TrackDataHistoryModel record)
        {
            // Uses the selected CurrentItem, not the command parameter.
            if (CurrentItem!=null)
            {
                string arg = Path.GetDirectoryName(CurrentItem.FilePath);
                var process = new System.Diagnostics.Process
                                  {
                                      StartInfo =
                                          {
                                              Arguments = "\"" + arg + "\"",
                                              FileName = "explorer.exe"
                                          }
                                  };
                              process.Start();
            }
            OnCancel();
        }

        private void OnSelectTrackRecord(TrackDataHistoryModel record)
        {
            CurrentItem = record;
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseTrackHistoryEvent>().Publish(string.Empty);
        }

        private void OnDelete()
        {
            if (CurrentItem==null)
            {
                return;
            }
            // A file that is already gone is skipped, so its entry is still removed from the list.
            if (File.Exists(CurrentItem.FilePath))
            {
                File.Delete(CurrentItem.FilePath);
            }
            TrackHistorys.Remove(CurrentItem);
        }

        private void OnConfirm()
        {
            if (CurrentItem==null)
            {
                return;
            }
            // Same flow as playing a record, but using the selected item instead of a command
            // parameter.
            Task.Factory.StartNew(() =>
            {
                _eventAggregator.GetEvent<PlayTrackHistoryEvent>().Publish(CurrentItem.FilePath);
            });
            OnCancel();
        }

        public override void OnLoaded()
        {
            // IsBusy stays true until loading finishes or one of the early exits below clears it.
            this.IsBusy = true;
            Task.Factory.StartNew(LoadTrackHistory);
        }

        private void LoadTrackHistory()
        {
            var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cmsv6");
            var webApiDir = UserHelper.Instance.CurrentUser.UserName + "_" + UserHelper.Instance.CurrentUser.ServerIp + "_new";
            string gpsDataCacheDirectory = Path.Combine(webApiDir, "GpsDataCache");
            var totalPath = Path.Combine(folderPath, gpsDataCacheDirectory);
            if (!Directory.Exists(totalPath))
            {
                IsBusy = false;
                return;
            }
            // Only top-level files are read, and every file counts whatever its extension.
            var filespec = Directory.GetFiles(totalPath);
            if (!filespec.Any())
            {
                IsBusy = false;
                return;
            }

            // DownloadTime is the file's creation time on disk.
            List<TrackDataHistoryModel> records = filespec.Select(file => new TrackDataHistoryModel 
            { TrackFileName = Path.GetFileNameWithoutExtension(file), FilePath = file, DownloadTime =File.GetCreationTime(file) })
                .ToList();
            // The list is built on the worker thread, and only the bound collection is changed on
            // the UI thread, in one pass.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                TrackHistorys.AddRange(records);
                IsBusy = false;   
            });
        }

        public override void OnUnloaded()
        {
            // Adds nothing beyond the base behaviour.
            base.OnUnloaded();
        }
    }
}
