/*
 * Parses a driving-history reply of data type 0x01, which carries a driver licence number, into
 * one row and exports it. LoadData drops replies whose $.data.dataType differs from DataType and
 * otherwise replaces QueryResultDataSource01 with a single row. Export builds a one-column
 * DataTable from that collection and hands it to subscribers of ExportDataEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel01 : ExerciseDataBase
    {
        public ObservableCollection<DrivingDataModel01> QueryResultDataSource01 { get; set; }

        public ExerciseDataViewModel01()
        {
            DataType = 0x01;
            QueryResultDataSource01 = new ObservableCollection<DrivingDataModel01>();
        }

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
                return;
            int dataType = jsonData.GetToken<int>("$.data.dataType");
            // A non-matching reply returns before Clear, so the row loaded earlier stays in place.
            if (DataType != dataType)
                return;
            QueryResultDataSource01.Clear();
            string driverLicenceNumber = jsonData.GetToken<string>("$.data.driverLicenceNumber");
            var newRow = new DrivingDataModel01
            {
                DriverLicense = driverLicenceNumber
            };
            QueryResultDataSource01.Add(newRow);
        }

        public override void Export()
        {
            // An empty collection shows the NoTrackToExport tip instead of publishing an empty
            // table.
            if (!QueryResultDataSource01.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType01"));
            dt.Columns.AddRange(new []{
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicense")),
            });
            for (int index = 0; index < QueryResultDataSource01.Count; index++)
            {
                var row = dt.NewRow();
                // Index 0 is the only column, the localized DriverLicense header added above.
                row[0] = QueryResultDataSource01[index].DriverLicense;
                dt.Rows.Add(row);
            }

            // The name joins the localized table name with a timestamp to the second.
            var exportModel = new ExportModel
            {
                FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }
    }
}
