/*
 * Loads records that each pair an end point (time, licence, speed, signal, position) with a series
 * of sampled speed and signal readings, and exports them as two tables in a single export.
 * LoadData rebuilds QueryResultDataSource10 from a JSON response whose data.dataType matches the
 * constructor's value, and Export reads that collection back. Sample times are not in the
 * response; they are computed from the record's end time by counting back 20 seconds and stepping
 * 200 milliseconds per sample. Export publishes both tables together through an ExportDatasEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel10 : ExerciseDataBase
    {
        public ExerciseDataViewModel10()
        {
            // LoadData skips any response whose data.dataType differs from this value.
            DataType = 16;
            QueryResultDataSource10 = new ObservableCollection<DrivingDataModel10>();
        }
        public ObservableCollection<DrivingDataModel10> QueryResultDataSource10 { get; set; }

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

            // Runs only after the null and type checks, so a rejected response keeps the current
            // list, while a matching response without items leaves it empty.
            QueryResultDataSource10.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // The same endTime variable is reused: the record keeps the unshifted value, and
                // the variable is moved back afterwards only for the sample timestamps.
                var endTime = item.GetToken<DateTime>("$.endTime");
                // Position values are integers in millionths of a degree, so 113250000 becomes
                // 113.25.
                var model = new DrivingDataModel10
                {
                    EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    DriverLicense = item.GetToken<string>("$.driverLicenceNumber"),
                    EndSpeed = item.GetToken<string>("$.speed"),
                    EndSignal = item.GetToken<string>("$.signal"),
                    Longitude = item.GetToken<UInt32>("$.posDetail.lng") / 1000000.0,
                    Latitude = item.GetToken<UInt32>("$.posDetail.lat") / 1000000.0,
                    Altitude = item.GetToken<string>("$.posDetail.altitude")
                };
                // Samples start 20 seconds before the end time and advance 200 ms each. With an
                // end of 12:00:20.000, sample index 3 is stamped 12:00:00.600 and index 100 lands
                // exactly on the end time.
                endTime = endTime.AddSeconds(-20);
                var ssDetails = item.GetToken<JArray>("$.ssDetail");
                if (ssDetails != null)
                {
                    // The index resets for every record, so each record's samples are timed from
                    // that record's own end time.
                    var index = 0;
                    foreach (var ssDetail in ssDetails)
                    {
                        var detailModel = new DrivingDataModel10Detail
                        {
                            Time = endTime.AddMilliseconds(index * 200).ToString("yyyy-MM-dd HH:mm:ss.fff"),
                            Speed = ssDetail.GetToken<string>("$.speed"),
                            StatusSignal = ssDetail.GetToken<string>("$.signal")
                        };

                        model.Details.Add(detailModel);
                        index++;
                    }
                }

                QueryResultDataSource10.Add(model);
            }
        }

        public override void Export()
        {
            // Nothing is exported when no record is loaded; a tip is shown instead.
            if (!QueryResultDataSource10.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_Accident"));
            var detailDt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_AccidentDetail"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriveEndTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicense")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndSpd")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndSignal")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Longitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Latitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Altitude"))
            });
            detailDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Speed")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StatusSignal"))
            });

            // Each record adds one row to dt, and its samples are appended to detailDt in record
            // order. detailDt has no column that names its record.
            for (int i = 0; i < QueryResultDataSource10.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource10[i].EndTime;
                row[1] = QueryResultDataSource10[i].DriverLicense;
                row[2] = QueryResultDataSource10[i].EndSpeed;
                row[3] = QueryResultDataSource10[i].EndSignal;
                row[4] = QueryResultDataSource10[i].Longitude;
                row[5] = QueryResultDataSource10[i].Latitude;
                row[6] = QueryResultDataSource10[i].Altitude;
                dt.Rows.Add(row);
                if (QueryResultDataSource10[i].Details.Any())
                {
                    QueryResultDataSource10[i].Details.ForEach(detail =>
                    {
                        var detailRow = detailDt.NewRow();
                        detailRow[0] = detail.Time;
                        detailRow[1] = detail.Speed;
                        detailRow[2] = detail.StatusSignal;
                        detailDt.Rows.Add(detailRow);
                    });
                }
            }

            // Unlike the single-table exports, the file name uses its own resource key rather than
            // either table's name, followed by the current local time as yyyyMMddHHmmss. Both
            // tables go out in one message, main table first.
            ExportDatasModel model = new ExportDatasModel
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}", ResourceHelper.FindKey("JtDrivingDataCollect_DataType10"), DateTime.Now),
                Datas = new List<DataTable>
                {
                    dt, detailDt
                }
            };
            _eventAggregator.GetEvent<ExportDatasEvent>().Publish(model);
        }
    }
}
