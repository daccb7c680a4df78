/*
 * Loads driver event records (licence, time and event kind) and exports them as one table.
 * LoadData refills QueryResultDataSource12 when the response's data.dataType matches the
 * constructor's value, turning each numeric event code into display text through GetEventTypeDesc.
 * Export reads the collection and publishes the table through an ExportDataEvent.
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
    public class ExerciseDataViewModel12 : ExerciseDataBase
    {
        public ExerciseDataViewModel12()
        {
            DataType = 18;
            QueryResultDataSource12 = new ObservableCollection<DrivingDataModel12>();
        }

        public ObservableCollection<DrivingDataModel12> QueryResultDataSource12 { get; set; }

        /// <summary>
        /// Maps code 1 and code 2 to their resource strings; any other code yields an empty string,
        /// so an unknown event shows a blank event type rather than failing.
        /// </summary>
        private string GetEventTypeDesc(int eventType)
        {
            var strEventType = "";
            if (eventType == 1)
            {
                strEventType = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeLogin");
            }
            else if (eventType == 2)
            {
                strEventType = ResourceHelper.FindKey("JtDrivingDataCollect_EventTypeLogout");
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

            // Placed after the checks so a null or mismatched response keeps the existing rows.
            QueryResultDataSource12.Clear();
            var items = jsonData.GetToken<JArray>("$.data.items");
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // The time is kept as the response's string, and the event code is converted to
                // text at load time, so neither the list nor the export ever sees the number.
                var model = new DrivingDataModel12
                {
                    DriverLicense = item.GetToken<string>("$.driverLicenceNumber"),
                    Time = item.GetToken<string>("$.dateTime"),
                    EventType = GetEventTypeDesc(item.GetToken<Int32>("$.eventType"))
                };

                QueryResultDataSource12.Add(model);
            }
        }

        public override void Export()
        {
            if (!QueryResultDataSource12.Any())
            {
                this.ShowTip(ResourceHelper.FindKey("NoTrackToExport"));
                return;
            }

            var dt = new DataTable(ResourceHelper.FindKey("JtDrivingDataCollect_DataType12"));
            dt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventTime")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_DriverLicense")),
                new DataColumn(ResourceHelper.FindKey("JtDrivingDataCollect_EventType"))
            });

            // Column order here is time, licence, event type, which differs from the order the
            // model is filled in; row indexes must follow the columns.
            for (int i = 0; i < QueryResultDataSource12.Count; i++)
            {
                var row = dt.NewRow();
                row[0] = QueryResultDataSource12[i].Time;
                row[1] = QueryResultDataSource12[i].DriverLicense;
                row[2] = QueryResultDataSource12[i].EventType;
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
