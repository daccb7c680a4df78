/*
 * Presents driving-record data type 3 as one bound row: real time, first install time, total
 * mileage and initial mileage. LoadData ignores responses whose $.data.dataType is not 3.
 * Otherwise it replaces the collection's content with a single model built from four JSON fields.
 * Export maps that model to four columns in the same order and publishes the resulting table
 * through the event aggregator.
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
    public class ExerciseDataViewModel03 : ExerciseDataBase
    {
        public ExerciseDataViewModel03()
        {
            DataType = 3;
            QueryResultDataSource03 = new ObservableCollection<DrivingDataModel03>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型03绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel03> QueryResultDataSource03 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // Returning before the Clear means a response of another type leaves the previously
            // shown row untouched.
            if (DataType != dataType)
            {
                return;
            }

            // After a matching load the collection always holds exactly one model.
            QueryResultDataSource03.Clear();

            var realTime = jsonData.GetToken<string>("$.data.realTime");
            var installTime = jsonData.GetToken<string>("$.data.firstInstallTime");
            var totalMileage = jsonData.GetToken<double>("$.data.totalMileage");
            // The JSON key is initialMileage, but the value is stored as OriginalMileage and
            // exported under the OriginalMileage column.
            var originalMileage = jsonData.GetToken<double>("$.data.initialMileage");

            var drivingDataModel = new DrivingDataModel03()
            {
                RealTime = realTime,
                InstallTime = installTime,
                TotalMileage = totalMileage,
                OriginalMileage = originalMileage
            };
            QueryResultDataSource03.Add(drivingDataModel);
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // With nothing loaded, only the tip appears and nothing is published.
            if (!QueryResultDataSource03.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType03"));

            // Column order must match the row indexes 0 to 3 below. Columns created by name alone
            // are string-typed, so the two mileage doubles are stored as their text.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_RealClock")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_InstallTime")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_TotalMileage")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_OriginalMileage"))
                });

            for (var i = 0; i < QueryResultDataSource03.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource03[i].RealTime;
                row[1] = QueryResultDataSource03[i].InstallTime;
                row[2] = QueryResultDataSource03[i].TotalMileage;
                row[3] = QueryResultDataSource03[i].OriginalMileage;

                dtData.Rows.Add(row);
            }

            // File name: localized table name, an underscore, then local time formatted
            // yyyyMMddHHmmss.
            var exportData = new ExportModel()
            {
                FileName = $"{dtData.TableName}_{System.DateTime.Now:yyyyMMddHHmmss}",
                Data = dtData
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportData);
        }
    }
}
