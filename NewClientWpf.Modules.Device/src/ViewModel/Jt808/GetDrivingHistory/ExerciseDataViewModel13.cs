/*
 * Loads power events, each a time and an event kind, and exports them as a two-column table.
 * LoadData replaces QueryResultDataSource13's contents when the response's data.dataType equals
 * the constructor's value, and GetEventTypeDesc converts each numeric event code to text. Export
 * builds the table from that collection and publishes it through an ExportDataEvent.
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
    public class ExerciseDataViewModel13 : ExerciseDataBase
    {
        public ExerciseDataViewModel13()
        {
            DataType = 19;
            QueryResultDataSource13 = new ObservableCollection<DrivingDataModel13>();
        }

        public ObservableCollection<DrivingDataModel13> QueryResultDataSource13 { get; set; }

        /// <summary>
        /// Code 1 and code 2 each map to a resource string; every other code gives an empty string,
        /// which then appears as a blank cell.
        /// </summary>
        private string GetEventTypeDesc(int eventType)
        {
            var strEventType = "";
            if (eventType == 1)
            {
                strEventType = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeRecoverPower");
            }
            else if (eventType == 2)
            {
                strEventType = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeCutPower");
            }

            return strEventType;
        }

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

            // Only reached for a non-null response of the matching type; a missing items array
            // then leaves the list empty.
            QueryResultDataSource13.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // These records carry no licence, and the time string is stored as received.
                var model = new DrivingDataModel13
                {
                    Time = item.GetToken<string>("$.dateTime"),
                    EventType = GetEventTypeDesc(item.GetToken<Int32>("$.eventType"))
                };

                QueryResultDataSource13.Add(model);
            }
        }

        public override void Export()
        {
            // No rows means a tip is shown and no export is published.
            if (!QueryResultDataSource13.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType13"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventType"))
            });

            for (int i = 0; i < QueryResultDataSource13.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource13[i].Time;
                row[1] = QueryResultDataSource13[i].EventType;
                dt.Rows.Add(row);
            }

            ExportModel model = new ExportModel
            {
                FileName = string.Format("{0}_{1:yyyyMMddHHmmss}", dt.TableName, DateTime.Now),
                Data = dt
            };
            _eventAggregator.GetEvent<ExportDataEvent>().Publish(model);
        }
    }
}
