/*
 * Shows driving-record data type 7 as one bound row: manufacturer CCC code, product model,
 * production date and serial number. LoadData accepts a response only when $.data.dataType is 7.
 * It then replaces the collection's content with a single model read from four string fields.
 * Export maps that model to four columns in the same order and publishes the table through the
 * event aggregator.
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
    public class ExerciseDataViewModel07 : ExerciseDataBase
    {
        public ExerciseDataViewModel07()
        {
            DataType = 7;
            QueryResultDataSource07 = new ObservableCollection<DrivingDataModel07>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型07绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel07> QueryResultDataSource07 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // A response of another type returns before the Clear, leaving the current row in
            // place.
            if (DataType != dataType)
            {
                return;
            }

            // After a matching load the collection holds exactly one model.
            QueryResultDataSource07.Clear();

            // The keys use upper-case suffixes, manufactureCCC and productSN, while the properties
            // are ManufactureCcc and ProductSn. The key spelling must match the JSON exactly.
            var manufactureCcc = jsonData.GetToken<string>("$.data.manufactureCCC");
            var productModel = jsonData.GetToken<string>("$.data.productModel");
            // The production date is read as a string, so it is displayed and exported as
            // received, with no date parsing.
            var productDate = jsonData.GetToken<string>("$.data.productDate");
            var productSn = jsonData.GetToken<string>("$.data.productSN");

            var drivingDataModel = new DrivingDataModel07()
            {
                ManufactureCcc = manufactureCcc,
                ProductModel = productModel,
                ProductDate = productDate,
                ProductSn = productSn
            };
            QueryResultDataSource07.Add(drivingDataModel);
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // No loaded row means only the tip is shown and nothing is published.
            if (!QueryResultDataSource07.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType07"));

            // Columns 0 to 3 must stay in the same order as the row assignments below.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ManufactureCcc")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductModel")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductDate")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_ProductSn"))
                });

            for (var i = 0; i < QueryResultDataSource07.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource07[i].ManufactureCcc;
                row[1] = QueryResultDataSource07[i].ProductModel;
                row[2] = QueryResultDataSource07[i].ProductDate;
                row[3] = QueryResultDataSource07[i].ProductSn;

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
