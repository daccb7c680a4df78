/*
 * Keeps a list of ETC upload records ordered by report time (newest first) and supports clearing,
 * deleting, exporting and street-address lookups. Records arrive on the UI thread through
 * OnSubscribe, which inserts each one by time and queues an address request with PositionManager
 * when its position is valid. A right-click over a row's text stores that row's record in
 * _selectedItem, which OnDeleteEtc later removes. Exporting copies the list into a DataTable and
 * publishes it, or publishes a tip when there is nothing to export.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    /// <summary>
    /// Exported through MEF, so the container builds it and passes the event aggregator to the
    /// importing constructor.
    /// </summary>
    [Export]
    public class EtcInfoViewModel : ObservableBase
    {
        #region Fields
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set only by the right-click handler and cleared by OnDeleteEtc; it stays null until a
        /// row's text has been right-clicked.
        /// </summary>
        private EtcUploadEventModel _selectedItem;
        #endregion
        #region Ctor

        [ImportingConstructor]
        public EtcInfoViewModel(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
            // The collection must exist before Subscribe, because OnSubscribe uses it without a
            // null check.
            this.ReportDataSource = new ObservableCollection<EtcUploadEventModel>();
            Subscribe();
            InitCommand();
        }

        #endregion
        #region Properties
        public ICommand ExportCommand { get; private set; }
        public ICommand ShowAddrDetailCommand { get; private set; }
        public ICommand ClearEtcCommand { get; private set; }
        public ICommand DeleteEtcCommand { get; private set; }
        public ICommand PreviewMouseRightButtonUpCommand { get; private set; }
        public ObservableCollection<EtcUploadEventModel> ReportDataSource { get; private set; }

        #endregion

        #region Private Methods
        private void Subscribe()
        {
            // UIThread delivery makes every change to the bound collection happen on the
            // dispatcher thread. The true argument keeps a strong reference to the handler, so
            // this subscription stays alive even if nothing else references the view model.
            this._eventAggregator.GetEvent<AddEtcUploadEvent>().Subscribe(OnSubscribe, ThreadOption.UIThread, true);
        }

        private void InitCommand()
        {
            this.ExportCommand = new DelegateCommand(OnExport);
            this.ShowAddrDetailCommand = new DelegateCommand<EtcUploadEventModel>(OnShowAddrDetail);
            this.ClearEtcCommand = new DelegateCommand(OnClearEtc);
            this.DeleteEtcCommand = new DelegateCommand(OnDeleteEtc);
            this.PreviewMouseRightButtonUpCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonUp);
        }

        /// <summary>
        /// Walks upward from the parent of obj, not obj itself, and returns the nearest ancestor of
        /// type T, or null once the root is passed.
        /// </summary>
        public T GetParentObject<T>(DependencyObject obj) where T : FrameworkElement
        {
            DependencyObject parent = VisualTreeHelper.GetParent(obj);
            while (parent != null)
            {
                if (parent is T)
                {
                    return (T)parent;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        private void OnClearEtc()
        {
            lock (this)
            {
                ReportDataSource?.Clear();
            }
        }

        private void OnDeleteEtc()
        {
            if (this._selectedItem == null)
            {
                return;
            }

            lock (this)
            {
                ReportDataSource.Remove(_selectedItem);
                this._selectedItem = null;
            }
        }

        private void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            lock (this)
            {
                if (ReportDataSource.Count == 0)
                {
                    // With an empty list the right-click is marked handled, so later routing
                    // ignores it; the hit test below still runs.
                    e.Handled = true;
                }
            }
            // e.Source must be an ItemsControl such as the DataGrid the command is bound on; any
            // other source makes the cast throw.
            Point p = e.GetPosition((ItemsControl)e.Source);
            var hitTest = VisualTreeHelper.HitTest((ItemsControl)e.Source, p);
            // Only a hit on a TextBlock selects a row; clicks on row padding or empty space leave
            // the previous _selectedItem in place.
            if (hitTest.VisualHit is TextBlock)
            {
                DataGridRow row = this.GetParentObject<DataGridRow>(hitTest.VisualHit as TextBlock);
                if (row != null)
                {
                    row.IsSelected = true;
                    this._selectedItem = row.DataContext as EtcUploadEventModel;
                }
            }
        }

        private void OnShowAddrDetail(EtcUploadEventModel model)
        {
            if (model == null)
            {
                return;
            }

            // HasGetDetailAddr is set once the request is queued, so repeated clicks send at most
            // one lookup per record.
            if (model.HasGetDetailAddr)
            {
                return;
            }

            if (!CommonHelper.IsValidPosition(model.Longitude, model.Latitude))
            {
                return;
            }

            double latitude = model.Latitude;
            double longitude = model.Longitude;

            // The corrected coordinates are written into the local copies only; the model's
            // Latitude and Longitude keep their original values.
            CommonHelper.GeoDecodeFixGps(longitude, latitude, ref longitude, ref latitude);

            long requestId = Crc32Helper.Instance.GenerateUniqueId();
            PositionParam positionParam = new PositionParam();
            positionParam.DevId = model.DevId;
            positionParam.Id = requestId;
            // Invariant culture keeps a dot as the decimal separator, so 22.5 never becomes "22,5"
            // under a comma locale.
            positionParam.Latitude = latitude.ToString(CultureInfo.InvariantCulture);
            positionParam.Longitude = longitude.ToString(CultureInfo.InvariantCulture);

            PositionManager.Instance.AddInstantRequest(positionParam, model);
            model.HasGetDetailAddr = true;
        }

        private void OnExport()
        {
            if (ReportDataSource.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }

            // The table name comes from a resource key and also becomes the prefix of the exported
            // file name.
            DataTable tbc = new DataTable(ResourceHelper.FindKey("Etc_DealInfo"));
            tbc.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("DevInfoReportDevHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportTimeHeader")),
                new DataColumn(ResourceHelper.FindKey("Etc_DealResult")),
                new DataColumn(ResourceHelper.FindKey("AlarmMonitorContentHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorLocationHeader"))
            });

            lock (this.ReportDataSource)
            {
                for (int i = 0; i < ReportDataSource.Count; i++)
                {
                    var row = tbc.NewRow();
                    row[0] = ReportDataSource[i].DevName;
                    // A fixed 24-hour format keeps the export independent of the user's date
                    // settings.
                    row[1] = ReportDataSource[i].ReportTime.ToString("yyyy-MM-dd HH:mm:ss");
                    row[2] = ReportDataSource[i].DealResult;
                    row[3] = ReportDataSource[i].Content;
                    row[4] = ReportDataSource[i].Location;
                    tbc.Rows.Add(row);
                }
            }

            ExportModel exportModel = new ExportModel();
            // The file name is the table name, an underscore and a 14-digit local timestamp, which
            // makes each export's name differ from second to second.
            exportModel.FileName = $"{tbc.TableName}_{DateTime.Now:yyyyMMddHHmmss}";
            exportModel.Data = tbc;

            // This view model does not write the file; whichever handler subscribes to
            // ExportDataEvent receives the table and name.
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }

        private void ShowTip(string message)
        {
            var tItem = new TipWindowViewModel();
            tItem.Message = message;
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(tItem);
        }

        #endregion
        #region Event Handler

        private void OnSubscribe(EtcUploadEventModel e)
        {
            if (e == null)
            {
                return;
            }
            // The animation event fires for every non-null record, before the record is stored.
            this._eventAggregator.GetEvent<PlayEtcAnimationEvent>().Publish(string.Empty);
            lock (this.ReportDataSource)
            {
                if (this.ReportDataSource.Count == 0)
                {
                    this.ReportDataSource.Add(e);
                }
                else
                {
                    // When the list has reached 1000 entries it is emptied and only the new record
                    // is kept, so the count never passes 1000.
                    if (ReportDataSource.Count >= 1000)
                    {
                        this.ReportDataSource.Clear();
                        this.ReportDataSource.Add(e);
                    }
                    else if (ReportDataSource.Count == 1)
                    {
                        // With a single entry, a new entry whose time is later than the existing
                        // one goes to the front; an equal or earlier time goes to the end.
                        if (ReportDataSource[0].ReportTime >= e.ReportTime)
                            this.ReportDataSource.Add(e);
                        else
                            this.ReportDataSource.Insert(0, e);
                    }
                    else
                    {
                        // The record is inserted before the first entry with an earlier time,
                        // which keeps the list in descending order. For example, with 10:05,
                        // 10:03, 10:01 a new 10:03 goes in at index 2. Equal times fall after the
                        // existing ones, and a record older than every entry is appended.
                        bool inserted = false;
                        for (int i = 0; i < ReportDataSource.Count; i++)
                        {
                            if (ReportDataSource[i].ReportTime < e.ReportTime)
                            {
                                this.ReportDataSource.Insert(i, e);
                                inserted = true;
                                break;
                            }
                        }
                        if (!inserted)
                            this.ReportDataSource.Add(e);
                    }
                }
            }


            // This path leaves HasGetDetailAddr unchanged, so a later ShowAddrDetail click on the
            // same record can queue a second lookup.
            if (CommonHelper.IsValidPosition(e.Longitude, e.Latitude))
            {
                double latitude = e.Latitude; ;
                double longitude = e.Longitude;

                CommonHelper.GeoDecodeFixGps(longitude, latitude, ref longitude, ref latitude);
                long requestId = Crc32Helper.Instance.GenerateUniqueId();
                PositionParam positionParam = new PositionParam();
                positionParam.DevId = e.DevId;
                positionParam.Id = requestId;
                positionParam.Longitude = longitude.ToString(CultureInfo.InvariantCulture);
                positionParam.Latitude = latitude.ToString(CultureInfo.InvariantCulture);
                PositionManager.Instance.AddInstantRequest(positionParam, e);
            }
        }
        #endregion
    }
}
