/*
 * Expands driving-record data type 8 into one row per second. Each entry of $.data.items carries a
 * startTime and a detail array. LoadData gives the k-th detail element the time startTime plus k
 * seconds, together with its average speed and signal strings. Export writes those rows into three
 * columns and publishes the table through the event aggregator.
 */
using Newtonsoft.Json.Linq;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel08 : ExerciseDataBase
    {
        public ExerciseDataViewModel08()
        {
            DataType = 8;
            QueryResultDataSource08 = new ObservableCollection<DrivingDataModel08>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型08绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel08> QueryResultDataSource08 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // A response of another type returns before the Clear, so earlier rows stay visible.
            if (DataType != dataType)
            {
                return;
            }

            QueryResultDataSource08.Clear();

            // If items is null the method returns after the Clear, so the list is left empty for
            // this response.
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
                return;

            foreach (var item in items)
            {
                // startTime is read as a DateTime because the per-second times are computed from
                // it below.
                var startTime = item.GetToken<System.DateTime>("$.startTime");
                var detail = item.GetToken<JArray>("$.detail");
                // An item without a detail array adds no rows and does not affect the following
                // items.
                if (detail != null)
                {
                    // The second offset restarts at 0 for every item, so each item's rows count
                    // from its own startTime. For example, a startTime of 10:15:00 with three
                    // detail elements gives 10:15:00, 10:15:01 and 10:15:02.
                    var i = 0;
                    foreach (var detailItem in detail)
                    {
                        var drivingDataModel = new DrivingDataModel08
                        {
                            SignalTime = startTime.AddSeconds(i).ToString("yyyy-MM-dd HH:mm:ss"),
                            SignalAvgSpeed = detailItem.GetToken<string>("$.aveSpeed"),
                            StatusSignal = detailItem.GetToken<string>("$.signal")
                        };
                        QueryResultDataSource08.Add(drivingDataModel);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // With no rows loaded the tip is shown and no export event is published.
            if (!QueryResultDataSource08.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType08"));

            // Columns 0 to 2 hold SignalTime, SignalAvgSpeed and StatusSignal, matching the row
            // indexes below.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalTime")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalAvgSpeed")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StatusSignal"))
                });

            for (var i = 0; i < QueryResultDataSource08.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource08[i].SignalTime;
                row[1] = QueryResultDataSource08[i].SignalAvgSpeed;
                row[2] = QueryResultDataSource08[i].StatusSignal;

                dtData.Rows.Add(row);
            }

            // File name: localized table name, an underscore, then local time as yyyyMMddHHmmss.
            var exportData = new ExportModel()
            {
                FileName = $"{dtData.TableName}_{System.DateTime.Now:yyyyMMddHHmmss}",
                Data = dtData
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportData);
        }
    }
}
