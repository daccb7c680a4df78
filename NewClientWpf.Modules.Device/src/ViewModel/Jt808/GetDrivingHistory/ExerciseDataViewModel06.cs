/*
 * Shows driving-record data type 6: a list of signal-name sets plus a real time and a signal count
 * that belong to the whole response. LoadData clears the list, sets the two scalar properties, and
 * adds one model per entry of $.data.signalConfig, each holding names D0 to D7. Export writes one
 * eight-column row per entry, appends a summary row with the labelled real time and signal count,
 * and publishes the table through the event aggregator.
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
    public class ExerciseDataViewModel06 : ExerciseDataBase
    {
        /// <summary>
        /// Backing fields for RealTime and SignalCount, kept outside the collection because they
        /// describe the response as a whole rather than one signal entry.
        /// </summary>
        private string _realTime;
        private int _signalCount;

        public ExerciseDataViewModel06()
        {
            DataType = 6;
            QueryResultDataSource06 = new ObservableCollection<DrivingDataModel06>();
        }

        #region 属性绑定
        /// <summary>
        /// 数据类型06绑定集合
        /// </summary>
        public ObservableCollection<DrivingDataModel06> QueryResultDataSource06 { get; set; }

        public string RealTime
        {
            get { return _realTime; }
            // Assigned through the inherited Set helper rather than by writing the field directly,
            // like the other bound properties.
            set { Set(() => RealTime, ref _realTime, value); }
        }

        public int SignalCount
        {
            get { return _signalCount; }
            set { Set(() => SignalCount, ref _signalCount, value); }
        }
        #endregion

        public override void LoadData(JObject jsonData)
        {
            if (jsonData == null)
            {
                return;
            }

            var dataType = jsonData.GetToken<int>("$.data.dataType");
            // The type check comes first, so a response of another type changes neither the list
            // nor the two scalars.
            if (DataType != dataType)
            {
                return;
            }

            QueryResultDataSource06.Clear();

            // The scalars are overwritten on every matching load, even when the signal list below
            // ends up empty.
            RealTime = jsonData.GetToken<string>("$.data.realTime");
            SignalCount = jsonData.GetToken<int>("$.data.signalCount");

            // When signalConfig is null the list stays empty. Export then shows the no-data tip
            // and drops RealTime and SignalCount too.
            var signalConfig = jsonData.GetToken<JArray>("$.data.signalConfig");
            if (signalConfig != null)
            {
                // Each array element becomes one model, so N entries give N rows. The signalNameD0
                // to D7 keys are read relative to that element.
                foreach (var item in signalConfig)
                {
                    var drivingDataModel = new DrivingDataModel06
                    {
                        SignalNameD0 = item.GetToken<string>("$.signalNameD0"),
                        SignalNameD1 = item.GetToken<string>("$.signalNameD1"),
                        SignalNameD2 = item.GetToken<string>("$.signalNameD2"),
                        SignalNameD3 = item.GetToken<string>("$.signalNameD3"),
                        SignalNameD4 = item.GetToken<string>("$.signalNameD4"),
                        SignalNameD5 = item.GetToken<string>("$.signalNameD5"),
                        SignalNameD6 = item.GetToken<string>("$.signalNameD6"),
                        SignalNameD7 = item.GetToken<string>("$.signalNameD7")
                    };
                    QueryResultDataSource06.Add(drivingDataModel);
                }
            }
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        public override void Export()
        {
            if (!QueryResultDataSource06.Any())
            {
                ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dtData = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType06"));

            // The eight columns line up by index 0 to 7 with SignalNameD0 to SignalNameD7; headers
            // come from the resource keys as named.
            dtData.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Custom1")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Custom2")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_Custom3")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_D3")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_D4")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_D5")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_D6")),
                    new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_D7"))
                });

            for (var i = 0; i < QueryResultDataSource06.Count; i++)
            {
                var row = dtData.NewRow();
                row[0] = QueryResultDataSource06[i].SignalNameD0;
                row[1] = QueryResultDataSource06[i].SignalNameD1;
                row[2] = QueryResultDataSource06[i].SignalNameD2;
                row[3] = QueryResultDataSource06[i].SignalNameD3;
                row[4] = QueryResultDataSource06[i].SignalNameD4;
                row[5] = QueryResultDataSource06[i].SignalNameD5;
                row[6] = QueryResultDataSource06[i].SignalNameD6;
                row[7] = QueryResultDataSource06[i].SignalNameD7;

                dtData.Rows.Add(row);
            }

            // The summary row is appended after all signal rows. Column 0 holds a label, 1 the
            // real time, 2 a second label and 3 the signal count, while columns 4 to 7 stay empty.
            // With two entries, the table has three rows and the summary is last.
            var row1 = dtData.NewRow();
            row1[0] = ResourceHelper.FindKey("JtDrivingDataCollect_RealClockLabel");
            row1[1] = RealTime;
            row1[2] = ResourceHelper.FindKey("JtDrivingDataCollect_SignalCount");
            // The int count goes into a string-typed column and is stored as its text.
            row1[3] = SignalCount;
            dtData.Rows.Add(row1);

            var exportData = new ExportModel()
            {
                FileName = $"{dtData.TableName}_{System.DateTime.Now:yyyyMMddHHmmss}",
                Data = dtData
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(exportData);
        }
    }
}
