/*
 * Shows driving-record data type 4, a current time and a pulse factor, as one bound row and
 * exports it. LoadData accepts a response only when $.data.dataType is 4. It then clears the
 * collection and adds a single model read from two JSON fields. Export writes that model into a
 * two-column table and publishes it through the event aggregator.
 */
using Newtonsoft.Json.Linq;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.Jt808.GetDrivingHistory;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    public class ExerciseDataViewModel04 : ExerciseDataBase
    {
        public ExerciseDataViewModel04()
        {
            DataType = 4;
            QueryResultDataSource04 = new ObservableCollection<DrivingDataModel04>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型04绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel04> QueryResultDataSource04 { get; set; }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // A mismatched data type returns before the Clear, so the previous row remains
            // visible.
            if (DataType != dataType)
            {
                return;
            }

            QueryResultDataSource04.Clear();

            // The JSON key currentTime feeds CurrentTime. Both values are read as strings, so the
            // pulse factor is shown and exported exactly as received, not as a number.
            var getTime = jsonData.GetToken<string>("$.data.currentTime");
            var pulseFactor = jsonData.GetToken<string>("$.data.pulseFactor");

            var drivingDataModel = new DrivingDataModel04()
            {
                CurrentTime = getTime,
                PulseFactor = pulseFactor
            };
            QueryResultDataSource04.Add(drivingDataModel);
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            // An empty collection only shows the tip; no table is built.
            if (!QueryResultDataSource04.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType04"));

            // Column 0 takes CurrentTime and column 1 takes PulseFactor; keep this order aligned
            // with the indexes below.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_CurrentTime")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_PulseFactor"))
                });

            for (var i = 0; i < QueryResultDataSource04.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource04[i].CurrentTime;
                row[1] = QueryResultDataSource04[i].PulseFactor;

                dtData.Rows.Add(row);
            }

            // Name is the localized table name plus an underscore and the local time as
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
