/*
 * Loads records that each hold a driver licence, a start and end time and a start and end
 * position, and exports them as one table. LoadData refills QueryResultDataSource11 from a JSON
 * response only when its data.dataType equals the constructor's value. Export turns that
 * collection into a table and publishes it through an ExportDataEvent. Times are copied as the
 * strings the response carries, not parsed and reformatted, so they appear in the export exactly
 * as received.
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
    public class ExerciseDataViewModel11 : ExerciseDataBase
    {
        public ExerciseDataViewModel11()
        {
            // LoadData skips any response whose data.dataType is not this value.
            DataType = 17;
            QueryResultDataSource11 = new ObservableCollection<DrivingDataModel11>();
        }

        public ObservableCollection<DrivingDataModel11> QueryResultDataSource11 { get; set; }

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

            // Clearing happens after the null and type checks, so a rejected response leaves the
            // old records, while a matching response with no items array leaves none.
            QueryResultDataSource11.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // Start and end positions are read from separate sPosDetail and ePosDetail
                // objects. Each coordinate is an integer in millionths of a degree, so 22543210
                // becomes 22.54321.
                var model = new DrivingDataModel11
                {
                    DriverLicense = item.GetToken<string>("$.driverLicenceNumber"),
                    StartTime = item.GetToken<string>("$.startTime"),
                    EndTime = item.GetToken<string>("$.endTime"),
                    StartLongitude = item.GetToken<UInt32>("$.sPosDetail.lng") / 1000000.0,
                    StartLatitude = item.GetToken<UInt32>("$.sPosDetail.lat") / 1000000.0,
                    StartAltitude = item.GetToken<string>("$.sPosDetail.altitude"),
                    EndLongitude = item.GetToken<UInt32>("$.ePosDetail.lng") / 1000000.0,
                    EndLatitude = item.GetToken<UInt32>("$.ePosDetail.lat") / 1000000.0,
                    EndAltitude = item.GetToken<string>("$.ePosDetail.altitude")
                };

                QueryResultDataSource11.Add(model);
            }
        }

        public override void Export()
        {
            // With no records a tip is shown and no event is published.
            if (!QueryResultDataSource11.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType11"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicense")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartLongitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartLatitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartAltitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndLongitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndLatitude")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndAltitude"))
            });

            // Row indexes 0 to 8 must line up with the nine columns added above: licence, start
            // time, end time, then start and end longitude, latitude and altitude.
            for (int i = 0; i < QueryResultDataSource11.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource11[i].DriverLicense;
                row[1] = QueryResultDataSource11[i].StartTime;
                row[2] = QueryResultDataSource11[i].EndTime;
                row[3] = QueryResultDataSource11[i].StartLongitude;
                row[4] = QueryResultDataSource11[i].StartLatitude;
                row[5] = QueryResultDataSource11[i].StartAltitude;
                row[6] = QueryResultDataSource11[i].EndLongitude;
                row[7] = QueryResultDataSource11[i].EndLatitude;
                row[8] = QueryResultDataSource11[i].EndAltitude;
                dt.Rows.Add(row);
            }

            // The file name joins the table title and the current local time formatted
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
