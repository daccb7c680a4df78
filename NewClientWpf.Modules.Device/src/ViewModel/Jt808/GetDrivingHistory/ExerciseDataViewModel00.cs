/*
 * Turns a driving-history reply of data type 0x00 into one table row and exports it. LoadData
 * ignores any reply whose $.data.dataType differs from the DataType set in the constructor, and
 * otherwise replaces QueryResultDataSource00 with a single row. Export copies that collection into
 * a DataTable and publishes it through ExportDataEvent on the inherited event aggregator.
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
    public class ExerciseDataViewModel00 : ExerciseDataBase
    {
        /// <summary>
        /// LoadData clears this collection before it adds a row, so after a matching reply it holds
        /// exactly one row.
        /// </summary>
        public ObservableCollection<DrivingDataModel00> QueryResultDataSource00 { get; set; }

        public ExerciseDataViewModel00()
        {
            DataType = 0x00;
            QueryResultDataSource00 = new ObservableCollection<DrivingDataModel00>();
        }

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
                return;
            int dataType = jsonData.GetToken<int>("$.data.dataType");
            // A reply of another data type returns here and leaves the rows already loaded as they
            // were.
            if (DataType != dataType)
                return;
            
            QueryResultDataSource00.Clear();
            // reginTitle is offset by 2000 before it becomes ApplyTime, so a value of 23 is shown
            // as "2023".
            int reginTitle = jsonData.GetToken<int>("$.data.reginTitle") + 2000;
            string modifyTicket = jsonData.GetToken<string>("$.data.modifyTicket");
            var newRow = new DrivingDataModel00
            {
                ModifyTicket = modifyTicket,
                ApplyTime = reginTitle.ToString()
            };
            QueryResultDataSource00.Add(newRow);
        }

        public override void Export()
        {
            // With nothing loaded, the NoTrackToExport tip is shown and no empty table is
            // published.
            if (!QueryResultDataSource00.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }
            
            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType00"));
            dt.Columns.AddRange(new []{
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ApplyTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ModifyTicket")),
            });
            for (int index = 0; index < QueryResultDataSource00.Count; index++)
            {
                var row = dt.NewRow();
                // Cell indexes follow the column order added above: 0 is ApplyTime and 1 is
                // ModifyTicket.
                row[0] = QueryResultDataSource00[index].ApplyTime;
                row[1] = QueryResultDataSource00[index].ModifyTicket;
                dt.Rows.Add(row);
            }

            // The file name is the localized table name plus a yyyyMMddHHmmss local timestamp, so
            // exports made in different seconds get different names.
            var exportModel = new ExportModel
            {
                FileName = $"{dt.TableName}_{DateTime.Now:yyyyMMddHHmmss}",
                Data = dt
            };

            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportModel);
        }
    }
}
