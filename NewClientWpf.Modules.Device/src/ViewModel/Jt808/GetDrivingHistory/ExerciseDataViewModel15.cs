/*
 * Turns one type of driving-history query result from a JSON reply into speed-state records for
 * display, and exports those records as two tables. LoadData accepts a reply only when its data
 * type matches the code set in the constructor, then rebuilds QueryResultDataSource15 from the
 * reply's items and their per-second speed details. Export reads that same collection, so it shows
 * what the last accepted LoadData produced. Export hands the tables to another part of the program
 * by publishing an event.
 */
namespace NewClientWpf.Modules.Device.ViewModel.Jt808.GetDrivingHistory
{
    using Model.Jt808.GetDrivingHistory;
    using NewClientWpf.Model;
    using NewClientWpf.PubStubEvents;
    using NewClientWpf.Util;
    using NewClientWpf.Util.Extensions;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// 速度状态记录数据
    /// </summary>
    public class ExerciseDataViewModel15 : ExerciseDataBase
    {
        #region 构造函数

        /// <summary>
		/// Initializes a new instance of the <see cref="ExerciseDataViewModel15" /> class.
		/// </summary>
		public ExerciseDataViewModel15()
        {
            // LoadData compares this code with the reply's data.dataType and ignores any reply
            // that does not match.
            this.DataType = 0x0015;
            // The collection is created here so LoadData and Export can use it without a null
            // check.
            this.QueryResultDataSource15 = new ObservableCollection<DrivingDataModel15>();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 数据集合
        /// </summary>
        public ObservableCollection<DrivingDataModel15> QueryResultDataSource15 { get; set; }

        #endregion



        #region 方法

        /// <summary>
        /// 获取速度状态
        /// </summary>
        /// <param name="spdState">The SPD state.</param>
        /// <returns></returns>
        string GetSpdState(int spdState)
        {
            // Only states 1 and 2 have a label; any other value, including 0, is shown as an empty
            // string.
            string flagState = "";
            switch (spdState)
            {
                case 1:
                    flagState = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeNormal");
                    break;
                case 2:
                    flagState = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeAbnormal");
                    break;
            }
            return flagState;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="jsonData">The json data.</param>
        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }
            int dataType = jsonData.GetToken<int>("$.data.dataType");

            // A mismatched reply returns before Clear, so the results already loaded stay on
            // screen.
            if (this.DataType != dataType)
            {
                return;
            }
            // Clearing comes before the items check, so a matching reply with no items array
            // leaves the list empty.
            this.QueryResultDataSource15.Clear();

            var drivingDatas = jsonData.GetToken<JArray>("$.data.items");
            if (drivingDatas == null)
            {
                return;
            }

            foreach (JToken drivingData in drivingDatas)
            {
                // Only the start time is parsed as a DateTime and reformatted; the end time and
                // speeds are copied as strings as they arrive.
                var startTime = drivingData.GetToken<DateTime>("$.startTime");
                var tempState = drivingData.GetToken<int>("$.speedState");
                var stateTime = new DrivingDataModel15()
                {
                    StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = drivingData.GetToken<string>("$.endTime"),
                    SpeedState = GetSpdState(tempState),
                    StartRecordSpeed = drivingData.GetToken<string>("$.recSpeed"),
                    StartRefSpeed = drivingData.GetToken<string>("$.refSpeed")
                };
                // An item without rrDetail is still added, with no detail rows.
                var speedDetails = drivingData.GetToken<JArray>("$.rrDetail");
                if (speedDetails != null)
                {
                    // Detail times are not read from the reply; each one is derived from its
                    // position. For example, with a start of 08:00:00, the third entry (index 2)
                    // gets 08:00:02.
                    int index = 0;
                    foreach (JToken speedDetail in speedDetails)
                    {
                        var detail = new DrivingDataModel15Detail()
                        {
                            Time = startTime.AddSeconds(index).ToString("yyyy-MM-dd HH:mm:ss"),
                            RecordSpeed = speedDetail.GetToken<string>("$.recSpeed"),
                            RefSpeed = speedDetail.GetToken<string>("$.refSpeed")
                        };
                        stateTime.Details.Add(detail);
                        index++;
                    }
                }
                this.QueryResultDataSource15.Add(stateTime);
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        public override void Export()
        {
            // With nothing loaded, a tip is shown and no export event is published.
            if (!this.QueryResultDataSource15.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            // The record table and the detail table take their titles from resource strings, so
            // the names follow the current language.
            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_SpeedStatusRecords"));
            var detailDt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_SpeedStatusDetail"));

            // The column order here must match the index-based assignments in the loop below.
            dt.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SpeedStatus")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EndTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartTimeRecordSpeed")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_StartTimeRefSpeed")),
            });
            detailDt.Columns.AddRange(new DataColumn[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_SignalTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_RecordSpeed")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_TimeRefSpeed")),
            });
            // Each record adds one row to dt. Its details are appended one after another to the
            // single detailDt table. The detail table has no column pointing back to its record,
            // so the link between the two is kept only by row order and each detail's time.
            for (int i = 0; i < this.QueryResultDataSource15.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = this.QueryResultDataSource15[i].SpeedState;
                row[1] = this.QueryResultDataSource15[i].StartTime;
                row[2] = this.QueryResultDataSource15[i].EndTime;
                row[3] = this.QueryResultDataSource15[i].StartRecordSpeed;
                row[4] = this.QueryResultDataSource15[i].StartRefSpeed;
                dt.Rows.Add(row);
                if (this.QueryResultDataSource15[i].Details.Any())
                {
                    this.QueryResultDataSource15[i].Details.ForEach(detail =>
                    {
                        var childRow = detailDt.NewRow();
                        childRow[0] = detail.Time;
                        childRow[1] = detail.RecordSpeed;
                        childRow[2] = detail.RefSpeed;
                        detailDt.Rows.Add(childRow);
                    });
                }
            }
            // The file name is the localized type name plus the current time down to the second.
            // Two exports in the same second get the same name.
            var exportData = new ExportDatasModel()
            {
                FileName = $"{ResourceHelper.FindKey("JtDrivingDataCollect_DataType15")}_{DateTime.Now:yyyyMMddHHmmss}",
                Datas = new List<DataTable>()
                    {
                        dt,detailDt
                    }
            };
            // Writing the file is left to whatever handles ExportDatasEvent; this method only
            // publishes the tables.
            this._eventAggregator.GetEvent<ExportDatasEvent>().Publish(exportData);
        }
        #endregion
    }
}
