/*
 * Shows the single real-time value of driving-record data type 2 as one bound row and exports it
 * as a one-column table. LoadData accepts a response only when its $.data.dataType matches, then
 * replaces the collection's content with one model. Export turns whatever the collection holds
 * into a DataTable and publishes it through the event aggregator. This class does not write the
 * file itself.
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
    /// <summary>
    /// 数据类型02
    /// </summary>
    public class ExerciseDataViewModel02 : ExerciseDataBase
    {
        /// <summary>
        /// Fixes the data type this instance answers to; LoadData compares it with $.data.dataType.
        /// </summary>
        public ExerciseDataViewModel02()
        {
            DataType = 2;
            QueryResultDataSource02 = new ObservableCollection<DrivingDataModel02>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型02绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel02> QueryResultDataSource02 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // A response for another data type returns before the Clear below, so the row already
            // shown stays in place.
            if (DataType != dataType)
            {
                return;
            }

            // Clearing first keeps the collection at exactly one row after each matching load
            // instead of adding one per response.
            QueryResultDataSource02.Clear();
            var realTime = jsonData.GetToken<string>("$.data.realTime");
            var drivingDataModel = new DrivingDataModel02()
            {
                RealTime = realTime
            };
            QueryResultDataSource02.Add(drivingDataModel);
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // Before any matching load the collection is empty, so a tip is shown and no export
            // event is published.
            if (!QueryResultDataSource02.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType02"));

            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_RealTime"))
                });

            for (var i = 0; i < QueryResultDataSource02.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource02[i].RealTime;

                dtData.Rows.Add(row);
            }

            // The file name is the localized table name, an underscore, then the current local
            // time as 14 digits from year down to second.
            var exportData = new ExportModel()
            {
                FileName = $"{dtData.TableName}_{System.DateTime.Now:yyyyMMddHHmmss}",
                Data = dtData
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportData);
        }
    }
}
