/*
 * Turns a driving-history response of one data type into timed position rows and exports them as
 * one table. LoadData fills QueryResultDataSource09 from the JSON, and Export reads that same
 * collection, so Export has rows only after a matching response is loaded. Each row's time comes
 * from its item's start time plus one minute per position. Export hands the table on by publishing
 * an ExportDataEvent rather than writing anything itself.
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

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel09 : ExerciseDataBase
    {
        public ExerciseDataViewModel09()
        {
            // LoadData compares this value with the response's data.dataType and ignores any
            // response that carries a different one.
            DataType = 9;
            QueryResultDataSource09 = new ObservableCollection<DrivingDataModel09>();
        }
        public ObservableCollection<DrivingDataModel09> QueryResultDataSource09 { get; set; }

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            if (DataType != dataType)
            {
                return;
            }

            // Clearing only after both checks pass means a null or non-matching response keeps the
            // previous rows, while a matching response with no items array leaves the list empty.
            QueryResultDataSource09.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                var startTime = item.GetToken<DateTime>("$.startTime");
                var posDetails = item.GetToken<JArray>("$.posDetail");
                if (posDetails != null)
                {
                    // The index restarts at zero for every item, so each item's positions are
                    // timed from that item's own start time.
                    var index = 0;
                    foreach (var posDetail in posDetails)
                    {
                        // Position N of an item is stamped startTime plus N minutes, so with a
                        // start of 10:00:00 index 2 reads 10:02:00. Coordinates arrive as integers
                        // in millionths of a degree, so 113250000 becomes 113.25.
                        var model = new DrivingDataModel09
                        {
                            Time = startTime.AddMinutes(index).ToString("yyyy-MM-dd HH:mm:ss"),
                            Longitude = posDetail.GetToken<UInt32>("$.lng") / 1000000.0,
                            Latitude = posDetail.GetToken<UInt32>("$.lat") / 1000000.0,
                            Altitude = posDetail.GetToken<string>("$.altitude"),
                            AvgSpeed = posDetail.GetToken<string>("$.aveSpeed")
                        };

                        QueryResultDataSource09.Add(model);
                        index++;
                    }
                }
            }
        }

        public override void Export()
        {
            // An empty list shows a tip and publishes nothing.
            if (!QueryResultDataSource09.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType09"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Longitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Latitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Altitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalAvgSpeed"))
            });

            // Row indexes must follow the column order added above: time, longitude, latitude,
            // altitude, average speed.
            for (int i = 0; i < QueryResultDataSource09.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource09[i].Time;
                row[1] = QueryResultDataSource09[i].Longitude;
                row[2] = QueryResultDataSource09[i].Latitude;
                row[3] = QueryResultDataSource09[i].Altitude;
                row[4] = QueryResultDataSource09[i].AvgSpeed;
                dt.Rows.Add(row);
            }

            // The file name is the table title, an underscore and the current local time as
            // yyyyMMddHHmmss.
            ExportModel model = new ExportModel
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}", dt.TableName, DateTime.Now),
                Data = dt
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(model);
        }
    }
}
