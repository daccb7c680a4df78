/*
 * Collects passenger-flow reports from the event aggregator into a collection that is normally
 * newest first. It asks PositionManager for an address for each report with a valid position and
 * exports the collection as a DataTable. Each incoming report also triggers
 * PlayPassengerAnimationEvent, which the map monitor's tab switch to tab 4 stops. OnShowAddrDetail
 * requests an address on demand for one row and marks the row, so this command sends at most one
 * request per model. The export is handed off as an ExportDataEvent rather than written here.
 */
using Prism.Commands;
using Prism.Events;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Windows.Input;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    [Export]
    public class PassengerFlowUploadViewModel:ObservableBase
    {
        [ImportingConstructor]
        public PassengerFlowUploadViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            ReportDataSource = new ObservableCollection<PassengerFlowUploadEventModel>();
            Subscribe();
            InitCommand();
        }
       
        public ICommand ExportCommand { get; private set; }
        public ICommand ShowAddrDetailCommand { get; private set; }

        public ObservableCollection<PassengerFlowUploadEventModel> ReportDataSource { get; private set; }
        #region private
        private readonly IEventAggregator _eventAggregator;
        private void Subscribe()
        {
            // Kept alive with a strong reference and handled on the UI thread, where the bound
            // collection is modified.
            _eventAggregator.GetEvent<AddPassengerUploadEvent>().Subscribe(OnAddPassengerUploadEvent,ThreadOption.UIThread,true);
        }
        private void InitCommand()
        {
            ExportCommand = new DelegateCommand(OnExport);
            ShowAddrDetailCommand = new DelegateCommand<PassengerFlowUploadEventModel>(OnShowAddrDetail);
        }

        private void OnShowAddrDetail(PassengerFlowUploadEventModel model)
        {
            if (model == null) return;
            // HasGetDetailAddr stops a second request for the same row. Invalid positions return
            // before the flag is set, so a later call checks again.
            if (model.HasGetDetailAddr) return;
            if (!CommonHelper.IsValidPosition(model.Longitude, model.Latitude)) return;
            // Positions are stored as integers scaled by one million, so a stored 116397000
            // becomes 116.397.
            double lat = model.Latitude / 1000000.0;
            double longt = model.Longitude / 1000000.0;
            // Both values are passed by ref, so the helper can overwrite them before they are
            // formatted into the request.
            CommonHelper.GeoDecodeFixGps(longt, lat, ref longt, ref lat);
            long uniqueId = Crc32Helper.Instance.GenerateUniqueId();
            // Invariant culture keeps '.' as the decimal separator whatever the user's locale. The
            // model travels with the request together with a fresh id from Crc32Helper.
            PositionManager.Instance.AddInstantRequest(new PositionParam
            {
                DevId = model.DevId,
                Id = uniqueId,
                Latitude = lat.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Longitude = longt.ToString(System.Globalization.CultureInfo.InvariantCulture)
            }, model);
            model.HasGetDetailAddr = true;
        }
        
        private void OnExport()
        {
            // An empty list shows a localized tip and publishes no export.
            if (ReportDataSource.Count == 0)
            {
                this.ShowTip(ResourceHelper.FindKey("NoDataToExport"));
                return;
            }
            DataTable dataTable = new DataTable(ResourceHelper.FindKey("PassengerUploadEventHeader"));
            // The column order must match the newRow indices below: device, in, out, aboard, time,
            // location.
            dataTable.Columns.AddRange(new DataColumn[] 
            {
                new DataColumn(ResourceHelper.FindKey("DevInfoReportDevHeader")),
                new DataColumn(ResourceHelper.FindKey("GetInColHeader")),
                new DataColumn(ResourceHelper.FindKey("GetOutColHeader")),
                new DataColumn(ResourceHelper.FindKey("AboardColHeader")),
                new DataColumn(ResourceHelper.FindKey("DevInfoReportTimeHeader")),
                new DataColumn(ResourceHelper.FindKey("GpsMonitorLocationHeader"))
            });
            // Rows follow the collection order, starting at index 0.
            lock (ReportDataSource)
            {
                for (int i = 0; i < ReportDataSource.Count; i++)
                {
                    var newRow = dataTable.NewRow();
                    newRow[0] = ReportDataSource[i].DevName;
                    newRow[1] = ReportDataSource[i].GetInCount;
                    newRow[2] = ReportDataSource[i].GetOutCount;
                    newRow[3] = ReportDataSource[i].TotalCount;
                    newRow[4] = ReportDataSource[i].ReportTime.ToString("yyyy-MM-dd HH:mm:ss");
                    newRow[5] = ReportDataSource[i].Location;
                    dataTable.Rows.Add(newRow);
                }
            }
            // The file name is the table name, an underscore and a 14-digit local timestamp in
            // yyyyMMddHHmmss form.
            ExportModel exportModel = new ExportModel
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}", dataTable.TableName, DateTime.Now),
                Data = dataTable
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }
        private void OnAddPassengerUploadEvent(PassengerFlowUploadEventModel e)
        {
            if (e == null)
            {
                return;
            }
            // Sent for every non-null report, including one that ends up appended at the tail.
            _eventAggregator.GetEvent<PlayPassengerAnimationEvent>().Publish(string.Empty);
            lock (ReportDataSource)
            {
                if (this.ReportDataSource.Count == 0)
                {
                    ReportDataSource.Add(e);
                }
                else if (ReportDataSource.Count >= 1000)
                {
                    // At 1000 items the whole list is cleared and restarted with this report, so
                    // the count drops from 1000 to 1 instead of rolling over.
                    ReportDataSource.Clear();
                    ReportDataSource.Add(e);
                }
                else if (ReportDataSource.Count == 1)
                {
                    // Report times that are equal or newer go to the head. Only a strictly older
                    // report goes after the single existing item, so the pair stays newest first.
                    if (ReportDataSource[0].ReportTime <= e.ReportTime)
                    {
                        ReportDataSource.Insert(0, e);
                    }
                    else
                    {
                        ReportDataSource.Add(e);
                    }
                }
                else
                {
                    // With two or more items, the report goes to the head without comparing
                    // ReportTime.
                    ReportDataSource.Insert(0, e);
                }
            }
            //请求地址详情
            if (CommonHelper.IsValidPosition(e.Longitude, e.Latitude))
            {
                // Uses the same scaling and address request as OnShowAddrDetail, made
                // automatically for each incoming report with a valid position.
                double lat = e.Latitude / 1000000.0;
                double longt = e.Longitude / 1000000.0;
                CommonHelper.GeoDecodeFixGps(longt, lat, ref longt, ref lat);
                long uniqueId = Crc32Helper.Instance.GenerateUniqueId();
                PositionManager.Instance.AddInstantRequest(new PositionParam
                {
                    DevId = e.DevId,
                    Id = uniqueId,
                    Longitude = longt.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    Latitude = lat.ToString(System.Globalization.CultureInfo.InvariantCulture)
                }, e);
            }
        }
        #endregion
    }
}
