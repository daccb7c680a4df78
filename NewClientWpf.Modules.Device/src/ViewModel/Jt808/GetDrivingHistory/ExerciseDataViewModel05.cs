/*
 * Shows driving-record data type 5, the vehicle code, plate number and plate type, as one bound
 * row and exports it. LoadData accepts a response only when $.data.dataType is 5. It then replaces
 * the collection's content with a single model read from three string fields. Export writes that
 * model into three columns and publishes the table through the event aggregator.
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
    public class ExerciseDataViewModel05 : ExerciseDataBase
    {
        public ExerciseDataViewModel05()
        {
            DataType = 5;
            QueryResultDataSource05 = new ObservableCollection<DrivingDataModel05>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型05绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel05> QueryResultDataSource05 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // Returning before the Clear keeps the row from an earlier matching response when
            // another type arrives.
            if (DataType != dataType)
            {
                return;
            }

            QueryResultDataSource05.Clear();

            // The JSON keys differ from the property names: vehicleCode fills VinCode and
            // plateIdNo fills PlateNo. plateType maps by the same name.
            var vinCode = jsonData.GetToken<string>("$.data.vehicleCode");
            var plateNo = jsonData.GetToken<string>("$.data.plateIdNo");
            var plateType = jsonData.GetToken<string>("$.data.plateType");

            var drivingDataModel = new DrivingDataModel05()
            {
                VinCode = vinCode,
                PlateNo = plateNo,
                PlateType = plateType
            };
            QueryResultDataSource05.Add(drivingDataModel);
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // With no loaded row the tip is shown and no export event is published.
            if (!QueryResultDataSource05.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType05"));

            // Columns 0 to 2 hold VinCode, PlateNo and PlateType in that order, matching the row
            // indexes below.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_VinCode")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PlateNo")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PlateType"))
                });

            for (var i = 0; i < QueryResultDataSource05.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource05[i].VinCode;
                row[1] = QueryResultDataSource05[i].PlateNo;
                row[2] = QueryResultDataSource05[i].PlateType;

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
