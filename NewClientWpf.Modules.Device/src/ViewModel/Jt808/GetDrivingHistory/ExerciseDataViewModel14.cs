/*
 * Loads event records, each a time and a numeric event code, and exports them as a two-column
 * table. LoadData refills QueryResultDataSource14 only for a response whose data.dataType equals
 * the constructor's value, and it converts each code to text through GetEventType. Export builds a
 * table from the collection and publishes it through an ExportDataEvent.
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
    public class ExerciseDataViewModel14 : ExerciseDataBase
    {
        public ExerciseDataViewModel14()
        {
            DataType = 20;
            QueryResultDataSource14 = new ObservableCollection<DrivingDataModel14>();
        }

        public ObservableCollection<DrivingDataModel14> QueryResultDataSource14 { get; set; }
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

            // Clearing follows the checks, so a null or mismatched response leaves the current
            // rows.
            QueryResultDataSource14.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // Read as an int so it can be compared against the hexadecimal codes in
                // GetEventType.
                var eventType = item.GetToken<int>("$.eventType");
                var model = new DrivingDataModel14
                {
                    Time = item.GetToken<string>("$.dateTime"),
                    EventType = GetEventType(eventType)
                };

                QueryResultDataSource14.Add(model);
            }
        }

        /// <summary>
        /// Six codes, 0x82 to 0x84 and 0xC2 to 0xC4, each have their own resource string, and every
        /// code from 0xC5 through 0xCF inclusive shares one. For example, 0xC8 (200) gets the
        /// shared string, while 0x85 or 0xD0 matches nothing and returns an empty string.
        /// </summary>
        private string GetEventType(int eventType)
        {
            string type = "";
            if (eventType == 0x82)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventType82");
            }
            else if (eventType == 0x83)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventType83");
            }
            else if (eventType == 0x84)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventType84");
            }
            else if (eventType == 0xC2)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeC2");
            }
            else if (eventType == 0xC3)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeC3");
            }
            else if (eventType == 0xC4)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeC4");
            }
            else if (eventType >= 0xC5 && eventType <= 0xCF)
            {
                type = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeCustom");
            }

            return type;
        }

        public override void Export()
        {
            // An empty list shows a tip and stops before any table is built.
            if (!QueryResultDataSource14.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType14"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventType"))
            });

            // Row indexes follow the two columns above: event time first, then event type text.
            for (int i = 0; i < QueryResultDataSource14.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource14[i].Time;
                row[1] = QueryResultDataSource14[i].EventType;
                dt.Rows.Add(row);
            }

            // The file name is the table title plus the current local time formatted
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
