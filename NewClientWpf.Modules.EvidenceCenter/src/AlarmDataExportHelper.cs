/*
 * Exports peripheral alarm records into a DataTable for a given device list, time range and alarm
 * type. ExportPagedData opens its own WebSocket to the address held in AppGlobalData, logs in,
 * then requests the query page by page and retries a failed page up to three times. mainType 0
 * goes through getAlarmResultList in GetAllActiveSafeAlarms. Any other mainType goes through
 * getPeripheralAlarmList, whose reply LoadAlarmData hands to a per-module reader. Every reader
 * appends to one shared alarm list. After the last page, duplicates are dropped and
 * ConvertAlarmToDataTable picks a column layout by mainType, fills the rows by position and then
 * removes the columns that the alarmType does not use.
 */
using log4net;
using Newtonsoft.Json;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Model.ModelV2;
using NewClientWpf.Modules.EvidenceCenter.Behavior;
using NewClientWpf.Service;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.EvidenceCenter
{
    /// <summary>
    /// Keeps no field other than ColumnNames. Each export call creates its own socket, alarm list
    /// and table columns.
    /// </summary>
    static class AlarmDataExportHelper
    {
        /// <summary>
        /// Resource keys for the column headers, resolved through ResourceHelper.FindKey. The fill
        /// methods pick them by index, so inserting or reordering entries shifts every header those
        /// methods refer to. No method here uses indexes 0 and 1. The resolved text is also the
        /// name passed to Columns.Remove, so a key must resolve to the same text when the column is
        /// added and when it is removed. DataColumnCollection.Remove throws ArgumentException for a
        /// name that is not in the table.
        /// </summary>
        private static readonly string[] ColumnNames =
        {
            "",
            "",
            "EvidenceQueryDevNameColHeader",
            "EvidenceQueryAlarmTypeColHeader",
            "EvidenceQueryAlarmLevelColHeader",
            "EvidenceQueryAlarmTimeColHeader",
            "EvidenceQueryFrontSpeedColHeader",
            "EvidenceQueryFrontPassbyDistanceColHeader",
            "EvidenceQueryDeviateTypeColHeader",
            "EvidenceQueryLaneMarkerTypeColHeader",
            "EvidenceQueryLaneMarkerDataColHeader",
            "EvidenceQueryFatigueLevelColHeader",
            "EvidenceQuerySpeedColHeader",
            "EvidenceQueryAltitudeColHeader",
            "FaceRecognitionMatchingRate",
            "FaceRecognitionName",
            "FaceRecognitionIdentityId",
            "FaceRecognitionGender",
            "EvidenceQueryOverspeedTypeColHeader",
            "EvidenceQueryDevOverspeedLimitColHeader",
            "EvidenceQueryRoadOverspeedLimitColHeader",
            "EvidenceQueryTimeThresholdColHeader",
            "EvidenceQueryTemperatureColHeader",
            "EvidenceQueryTemperatureThresholdColHeader",
            "EvidenceQueryAlarmEngineSpeedThresholdColHeader",
            "EvidenceQueryGravityAccelerateThresholdColHeader",
            "EvidenceQueryAlarmSpeedThresholdColHeader",
            "EvidenceQueryVehiWeightColHeader",
            "EvidenceQueryVehiWeightLimitColHeader",
            "EvidenceQueryVehiRoadWeightLimitColHeader",
            "EvidenceQueryVehiHeightColHeader",
            "EvidenceQueryVehiRoadHeightLimitColHeader",
            "KeyWordColHeader",
            "SpeechRecognizeResult",
            "ReportResult",
            "HealthCodeColor",
            "NucleicAcidResult",
            "NucleicAcidPeriod",
            "NucleicAcidTime",
            "VaccinationState",
            "VaccinationDate",
            "HealthCodeGenerateTime",
            "HealthCodeScanTime",
            "EvidenceQueryLocationColHeader",
            "EvidenceQueryAlarmProcessingStatus",
            "EvidenceQueryVehicleStatusColHeader"
        };

        /// <summary>
        /// Fills exportData with every page of the query and returns false when the login is
        /// rejected or a page fails three times in a row. A failed connect, send or receive throws
        /// out of this method. Row cells are written by column position, so exportData is expected
        /// to arrive without columns. pageSize must be non-zero because it is used as a divisor.
        /// </summary>
        public static async Task<bool> ExportPagedData(string devIds, 
            DateTime startTime, DateTime endTime, int mainType, 
            int alarmType, int alarmLevel, int total, int pageSize, DataTable exportData,
            Action<double> reportProgressAction,string handStatus="")
        {
            // Connection settings and the login identity both come from the application-wide
            // AppGlobalData resolved through the service locator.
            var app = CommonServiceLocator.ServiceLocator.Current.GetInstance<AppGlobalData>();
            // The socket lives only for this export. The using block disposes it on every exit,
            // including the early returns after a rejected login or after a page fails three
            // times.
            using (var client = new ClientWebSocket())
            {
                // UseSSL selects the wss scheme instead of ws. Host and port come from the same
                // settings in both cases, and no path is appended.
                var websocketUrl = app.UseSSL
                    ? $"wss://{app.WebsocketIp}:{app.WebsocketPort}"
                    : $"ws://{app.WebsocketIp}:{app.WebsocketPort}";
                // CancellationToken.None is passed here and to every send and receive in this
                // class. Each of these calls ends only when the socket operation completes or
                // throws.
                await client.ConnectAsync(new Uri(websocketUrl), System.Threading.CancellationToken.None);

                // Login has to happen before any query on this socket. A rejected login returns
                // false before any page is requested and leaves exportData without columns or
                // rows.
                if (!await Login(app, client))
                {
                    return false;
                }

                // A single list collects the records of every page. Both page readers append to
                // it, and it becomes table rows only after the loop ends.
                var alarms = new List<PeripheralAlarmModel>();
                // Ceiling division. total 95 with pageSize 20 gives 4 + 1 = 5 pages, and total 100
                // gives 5. total 0 gives 0 pages: the loop is skipped and ConvertAlarmToDataTable
                // still adds the header columns with no rows.
                int pageNum = total / pageSize + (total % pageSize == 0 ? 0 : 1);
                CommonHelper.LogDebug(string.Format("export data total page num: {0}", pageNum));
                // Counts consecutive failures of the current page only. It resets to 0 after each
                // successful page, so three failures spread over different pages do not end the
                // export.
                int failedTries = 0;
                for (int i = 0; i < pageNum; i++)
                {
                    bool bRet = true;
                    // Page indexes are sent 1-based as i + 1. mainType 0 asks for all modules at
                    // once. Every other value asks for one module's list.
                    if (mainType == 0)
                    {
                        bRet = await GetAllActiveSafeAlarms(client, devIds, startTime, endTime, mainType, alarmType, alarmLevel, i + 1, pageSize, alarms, handStatus);
                    }
                    else
                    {
                        bRet = await GetSpecificActiveSafeAlarms(client, devIds, startTime, endTime, mainType, alarmType, alarmLevel, i + 1, pageSize, alarms, handStatus);
                    }
                    if (bRet)
                    {
                        failedTries = 0;
                        // Progress is the fraction of pages finished. For example, the second of
                        // five pages reports 2 / 5 = 0.4, and the last page reports 1. The value
                        // is computed as float and widened to double for the callback, which may
                        // be null.
                        reportProgressAction?.Invoke((i + 1) * 1.0f / pageNum);
                    }
                    else
                    {
                        // Undoes the loop increment, so the same page index is requested again.
                        // The loop moves on only after that page succeeds, and progress is not
                        // reported for the failed attempt. A page that fails three times in a row
                        // fails the export.
                        if (++failedTries >= 3)
                        {
                            return false;
                        }
                        --i;
                    }
                }

                // Distinct keeps the first occurrence of each alarm, as judged by
                // PeripheralAlarmComparer, in page order. Records that arrive twice, through
                // overlapping pages or a retried page, end up once in the table.
                ConvertAlarmToDataTable(mainType, alarmType, exportData, alarms.Distinct(new PeripheralAlarmComparer()).ToList());
            }

            return true;
        }

        /// <summary>
        /// Chooses a column layout by mainType and fills exportDt. Several modules share a layout:
        /// type 0 and IllegalReporting use the common one, and Bsd, Monitor and Jt808 use the Bsd
        /// one. A mainType that matches no branch adds no columns and no rows. Tpms is one such
        /// value, since it has no branch here.
        /// </summary>
        private static void ConvertAlarmToDataTable(int mainType,int alarmType,DataTable exportDt,List<PeripheralAlarmModel> alarms)
        {
            // Type 0 is the mixed query over all modules, so only the columns that every record
            // carries are exported.
            if(mainType==0)
            {
                FillCommonDataInDataTable(exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Adas)
            {
                FillAdasDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Dsm)
            {
                FillDsmDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.FaceRecognition)
            {
                FillFRDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.IllegalReporting)
            {
                // IllegalReporting records get the same nine-column layout as the mixed query.
                FillCommonDataInDataTable(exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Bsd)
            {
                FillBsdDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Gnss)
            {
                FillGnssDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Monitor || mainType == (int)ModuleType.Jt808)
            {
                // Monitor and Jt808 reuse the Bsd layout, which has no level column and removes no
                // columns.
                FillBsdDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.FiercelyDrive)
            {
                FillFiercelyDriveDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.HealthMonitoring)
            {
                FillEpidemicControlDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.HeightLimit)
            {
                FillHeightLimitDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.WeightLimit)
            {
                FillWeightLimitDataInDataTable(alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.SpeechRecognize)
            {
                // SpeechRecognize and Key_word call one method. That method tests mainType again
                // to decide whether the keyword and recognition-result columns are added.
                FillKeyWordDataInDataTable(mainType, alarmType, exportDt, alarms);
            }
            else if (mainType == (int)ModuleType.Key_word)
            {
                FillKeyWordDataInDataTable(mainType, alarmType, exportDt, alarms);
            }

        }

        /// <summary>
        /// Nine columns in a fixed order: device, type, level, time, speed, altitude, location,
        /// handling status and vehicle status. Each row writes the same nine cells by position, so
        /// the AddRange order and the newRow indexes must always change together.
        /// </summary>
        private static void FillCommonDataInDataTable(DataTable exportDt,List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45]))
            });
            // NewRow builds each row against the columns just added. If exportDt already had
            // columns, every positional write below would land under the wrong header.
            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                // The time is stored as text in a fixed year-month-day 24-hour layout, not as a
                // DateTime. Because the width is fixed, sorting the cells as text still follows
                // time order.
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.Speed;
                newRow[5] = alarm.Altitude;
                newRow[6] = alarm.Location;
                newRow[7] = alarm.HandleStatusDes;
                newRow[8] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });
        }

        /// <summary>
        /// Adds every ADAS column first, writes all fourteen cells of each row by position, then
        /// removes the columns the chosen alarmType does not use. Removing a DataColumn drops its
        /// cells from every row, and the columns that remain keep the values written under them.
        /// </summary>
        private static void FillAdasDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            // Column i in this list must match newRow[i] below. ColumnNames[6] to [10] occupy
            // positions 4 to 8.
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[6])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[7])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[8])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[9])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[10])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45]))
            });
            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.FrontSpeed;
                newRow[5] = alarm.FrontPassbyDistance;
                newRow[6] = alarm.DeviateType;
                newRow[7] = alarm.LaneMarkerType;
                newRow[8] = alarm.LaneMarkerData;
                newRow[9] = alarm.Speed;
                newRow[10] = alarm.Altitude;
                newRow[11]=alarm.Location;
                newRow[12] = alarm.HandleStatusDes;
                newRow[13] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // ColumnNames[9] and [10] stay only for UA_VELOCITY and RA_VELOCITY. Every other
            // alarmType loses both, including any value that is not an AdasAlarms member.
            switch (alarmType)
            {
                case (int)AdasAlarms.UA_VELOCITY:
                case (int)AdasAlarms.RA_VELOCITY:
                    break;
                default:
                    exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[9]));
                    exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[10]));
                    break;
            }

            // ColumnNames[6] and [7] stay only for LDW_WARNING and LANE_DEPARTURE. For example, a
            // LANE_DEPARTURE that is neither velocity type ends with [6], [7] and [8] kept and
            // with [9] and [10] removed.
            if (alarmType != (int)AdasAlarms.LDW_WARNING && alarmType != (int)AdasAlarms.LANE_DEPARTURE)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[6]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[7]));
            }

            // ColumnNames[8] stays only for LANE_DEPARTURE. The three checks remove disjoint sets
            // of columns, {9, 10}, {6, 7} and {8}, so each Remove names a column that is still
            // present.
            if (alarmType != (int)AdasAlarms.LANE_DEPARTURE)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[8]));
            }
        }

        /// <summary>
        /// The DSM layout adds the fatigue level at position 4. It is written for every row and
        /// then dropped unless alarmType is DSM_TYPE_FATIGUE_DRIVING.
        /// </summary>
        private static void FillDsmDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[11])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45]))
            });
            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.FatigueLevel;
                newRow[5] = alarm.Speed;
                newRow[6] = alarm.Altitude;
                newRow[7] = alarm.Location;
                newRow[8] = alarm.HandleStatusDes;
                newRow[9] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // Removing the column after the rows are filled lets every row use one fixed set of
            // indexes, whatever the alarm type.
            if (alarmType != (int)DsmAlarms.DSM_TYPE_FATIGUE_DRIVING)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[11]));
            }
        }

        /// <summary>
        /// Used for Bsd, Monitor and Jt808. This layout has no alarm level column, so time sits at
        /// position 2 and every later cell moves down by one compared with the common layout.
        /// alarmType is not consulted and no column is removed.
        /// </summary>
        private static void FillBsdDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            // Eight columns, which must match newRow[0] to newRow[7] below.
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
      
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                
                // Time goes to position 2 because this layout has no level column. Writing
                // AlarmLevel here would put it under the time header.
                newRow[2] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[3] = alarm.Speed;
                newRow[4] = alarm.Altitude;
                newRow[5] = alarm.Location;
                newRow[6] = alarm.HandleStatusDes;
                newRow[7] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });
        }

        /// <summary>
        /// The face recognition layout has no level, speed or altitude column. The match columns
        /// ColumnNames[14] to [17] take positions 3 to 6, and alarmType does not change the column
        /// set.
        /// </summary>
        private static void FillFRDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[14])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[15])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[16])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[17])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                
                newRow[2] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                // P2 formats a fraction as a percentage with two decimals in the current culture.
                // For example, 0.9876 becomes 98.76 followed by that culture's percent sign, so
                // the cell holds text rather than a number.
                newRow[3] = string.Format("{0:P2}", alarm.MatchingRate);
                newRow[4] = alarm.Name;
                newRow[5] = alarm.IdentityId;
                newRow[6] = alarm.Gender;
                newRow[7] = alarm.Location;
                newRow[8] = alarm.HandleStatusDes;
                newRow[9] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });
        }

        /// <summary>
        /// The GNSS layout adds the overspeed type and the two limit columns at positions 6 to 8,
        /// then trims them by alarmType after the rows are filled.
        /// </summary>
        private static void FillGnssDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),

                new DataColumn(ResourceHelper.FindKey(ColumnNames[18])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[19])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[20])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.Speed;
                newRow[5] = alarm.Altitude;
                newRow[6] = alarm.OverspeedType;
                newRow[7] = alarm.DevOverspeedLimit;
                newRow[8] = alarm.RoadOverspeedLimit;
                newRow[9] = alarm.Location;
                newRow[10] = alarm.HandleStatusDes;
                newRow[11] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // ColumnNames[18] is kept for DRIVER_REAL and ALL and removed for every other
            // alarmType.
            switch (alarmType)
            {
                case (int)GnssAlarms.DRIVER_REAL:
                case (int)GnssAlarms.ALL:
                    break;
                default:
                    exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[18]));
                    break;
            }
            // ColumnNames[19] and [20] are kept only for DRIVER_REAL. ALL therefore ends with the
            // overspeed type column but neither limit column, and any other alarmType loses all
            // three.
            if (alarmType != (int)GnssAlarms.DRIVER_REAL)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[19]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[20]));
            }
        }

        /// <summary>
        /// Adds the threshold columns ColumnNames[21] and [24] to [26] at positions 6 to 9. Column
        /// [21] is always kept. The other three are trimmed by comparing alarmType numerically with
        /// FiercelyDriveAlarms values.
        /// </summary>
        private static void FillFiercelyDriveDataInDataTable(int alarmType,DataTable exportDt,List<PeripheralAlarmModel>alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[21])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[24])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[25])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[26])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.Speed;
                newRow[5] = alarm.Altitude;
                newRow[6] = alarm.TimeThreshold;
                newRow[7] = alarm.AlarmEngineSpeedThreshold;
                newRow[8] = alarm.AlarmGravitationalAccelerationThreshold;
                newRow[9] = alarm.AlarmSpeedThreshold;
                newRow[10] = alarm.Location;
                newRow[11] = alarm.HandleStatusDes;
                newRow[12] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // The condition holds when alarmType is below either of the two enum values.
            // ColumnNames[24] and [26] therefore stay only when alarmType is at least as large as
            // both.
            if (alarmType<(int)FiercelyDriveAlarms.DSM_FD_TYPE_ACCELERATION_AND_DECELERATION || alarmType< (int)FiercelyDriveAlarms.DSM_FD_TYPE_ACCELERATION)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[24]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[26]));
            }

            // Same rule for ColumnNames[25]. It stays only when alarmType is below neither
            // DSM_FD_TYPE_SPEEDING nor DSM_FD_TYPE_ENGINE_SPEED.
            if (alarmType<(int)FiercelyDriveAlarms.DSM_FD_TYPE_SPEEDING || alarmType<(int)FiercelyDriveAlarms.DSM_FD_TYPE_ENGINE_SPEED)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[25]));
            }
        }

        /// <summary>
        /// The height layout writes the vehicle height and the road height limit at positions 6 and
        /// 7 under ColumnNames[30] and [31]. Column [30] is always kept.
        /// </summary>
        private static void FillHeightLimitDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[30])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[31])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.Speed;
                newRow[5] = alarm.Altitude;
                newRow[6] = alarm.VehicleHeight;
                newRow[7] = alarm.RoadLimitHeight;
                newRow[8] = alarm.Location;
                newRow[9] = alarm.HandleStatusDes;
                newRow[10] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // The road height limit column stays only for LIMIT_HEIGHT_LIMIT_PASSING.
            if (alarmType!=(int)HeightLimitAlarms.LIMIT_HEIGHT_LIMIT_PASSING)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[31]));
            }
        }

        /// <summary>
        /// The weight layout writes vehicle load, rated load and limit load at positions 6 to 8
        /// under ColumnNames[27] to [29]. Column [27] is always kept.
        /// </summary>
        private static void FillWeightLimitDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[27])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[28])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[29])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                newRow[2] = alarm.AlarmLevel;
                newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[4] = alarm.Speed;
                newRow[5] = alarm.Altitude;
                newRow[6] = alarm.VehicleLoad;
                newRow[7] = alarm.RatedLoad;
                newRow[8] = alarm.LimitLoad;
                newRow[9] = alarm.Location;
                newRow[10] = alarm.HandleStatusDes;
                newRow[11] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // ColumnNames[28] stays only for LIMIT_TOTAL_WEIGHT_LIMIT_GREAT. The check below keeps
            // [29] only for LIMIT_AXIAL_LOAD_LIMIT_GREAT.
            if (alarmType!=(int)WeightLimitAlarms.LIMIT_TOTAL_WEIGHT_LIMIT_GREAT)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[28]));
            }

            if (alarmType!=(int)WeightLimitAlarms.LIMIT_AXIAL_LOAD_LIMIT_GREAT)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[29]));
            }
        }

        /// <summary>
        /// Both keyword-style modules arrive here. Only SpeechRecognize gets the keyword and
        /// recognition-result columns. Any other mainType, which from ConvertAlarmToDataTable means
        /// Key_word, gets the nine-column common set. alarmType is not used and no column is
        /// removed.
        /// </summary>
        private static void FillKeyWordDataInDataTable(int mainType, int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            if (mainType == (int)ModuleType.SpeechRecognize)
            {
                exportDt.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[32])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[33])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
                });

                alarms.ForEach(alarm =>
                {
                    var newRow = exportDt.NewRow();
                    newRow[0] = alarm.DevName;
                    newRow[1] = alarm.AlarmType;
                    newRow[2] = alarm.AlarmLevel;
                    newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                    newRow[4] = alarm.Speed;
                    newRow[5] = alarm.Altitude;
                    newRow[6] = alarm.Keyword;
                    newRow[7] = alarm.SpeechRecognizeResult;
                    newRow[8] = alarm.Location;
                    newRow[9] = alarm.HandleStatusDes;
                    newRow[10] = alarm.VehicleStatus;
                    exportDt.Rows.Add(newRow);
                });
            }
            else
            {
                // Same nine columns and cell positions as FillCommonDataInDataTable.
                exportDt.Columns.AddRange(new[]
                {
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[4])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                    new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
                });

                alarms.ForEach(alarm =>
                {
                    var newRow = exportDt.NewRow();
                    newRow[0] = alarm.DevName;
                    newRow[1] = alarm.AlarmType;
                    newRow[2] = alarm.AlarmLevel;
                    newRow[3] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                    newRow[4] = alarm.Speed;
                    newRow[5] = alarm.Altitude;
                    newRow[6] = alarm.Location;
                    newRow[7] = alarm.HandleStatusDes;
                    newRow[8] = alarm.VehicleStatus;
                    exportDt.Rows.Add(newRow);
                });
            }
        }

        /// <summary>
        /// The health monitoring layout has nineteen columns and no level column. The header order
        /// 34, 35, 38, 36, 37 matches the row order of report result, code color, test time, test
        /// result and test period, so positions 7 to 11 line up.
        /// </summary>
        private static void FillEpidemicControlDataInDataTable(int alarmType, DataTable exportDt, List<PeripheralAlarmModel> alarms)
        {
            exportDt.Columns.AddRange(new[]
            {
                new DataColumn(ResourceHelper.FindKey(ColumnNames[2])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[3])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[5])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[12])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[13])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[22])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[23])),
                
                new DataColumn(ResourceHelper.FindKey(ColumnNames[34])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[35])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[38])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[36])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[37])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[39])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[40])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[41])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[42])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[43])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[44])),
                new DataColumn(ResourceHelper.FindKey(ColumnNames[45])),
            });

            alarms.ForEach(alarm =>
            {
                var newRow = exportDt.NewRow();
                newRow[0] = alarm.DevName;
                newRow[1] = alarm.AlarmType;
                // As in the Bsd layout, time sits at position 2 because there is no level column.
                newRow[2] = alarm.AlarmTime.ToString("yyyy-MM-dd HH:mm:ss");
                newRow[3] = alarm.Speed;
                newRow[4] = alarm.Altitude;
                newRow[5] = alarm.Temperature;
                newRow[6] = alarm.Threshold;
                newRow[7] = alarm.ReportResult;
                newRow[8] = alarm.HealthCodeColor;
                newRow[9] = alarm.NuleicAcidTime;
                newRow[10] = alarm.NuleicAcidResult;
                newRow[11] = alarm.NuleicAcidPeriod;
                newRow[12] = alarm.VaccinationStatus;
                newRow[13] = alarm.LastVaccinationDate;
                newRow[14] = alarm.HealthCodeGenerateTime;
                newRow[15] = alarm.HealthCodeScanTime;
                newRow[16] = alarm.Location;
                newRow[17] = alarm.HandleStatusDes;
                newRow[18] = alarm.VehicleStatus;
                exportDt.Rows.Add(newRow);
            });

            // The temperature and threshold columns stay for DSM_TYPE_TEMPERATURE_ABNORMAL and
            // DSM_TYPE_HEALTHCODE_ALARM and are removed for every other alarmType.
            switch (alarmType)
            {
                case (int)HealthMonitoringAlarm.DSM_TYPE_TEMPERATURE_ABNORMAL:
                case (int)HealthMonitoringAlarm.DSM_TYPE_HEALTHCODE_ALARM:
                    break;
                default:
                    exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[22]));
                    exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[23]));
                    break;
            }

            // For any alarmType other than DSM_TYPE_HEALTHCODE_ALARM, this removes speed,
            // altitude, vehicle status and every health code column. What remains is device, type,
            // time, the temperature pair when kept above, location and handling status.
            if (alarmType!=(int)HealthMonitoringAlarm.DSM_TYPE_HEALTHCODE_ALARM)
            {
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[12]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[13]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[45]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[34]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[35]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[38]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[36]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[37]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[39]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[40]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[41]));
                exportDt.Columns.Remove(ResourceHelper.FindKey(ColumnNames[42]));
            }
        }

        /// <summary>
        /// Requests one page of the all-modules query and appends the converted records to alarms.
        /// Returns false when the reply does not look like a getAlarmResultList answer or when
        /// parsing throws. Send and receive errors are not caught and propagate to ExportPagedData.
        /// </summary>
        private static async Task<bool> GetAllActiveSafeAlarms(ClientWebSocket client,string devIds, DateTime startTime,
            DateTime endTime, int mainType, int alarmType, int alarmLevel, int pageIndex,
            int pageSize ,List<PeripheralAlarmModel> alarms,string handleStatus="")
        {
            var ret = true;

            // handleStatus is sent as a numeric string. An empty value becomes the Unhandled
            // value, the All value is sent as an empty string, and anything else passes through
            // unchanged. A null value matches neither check.
            if (handleStatus == string.Empty)
            {
                handleStatus = "" + (int)AlarmOperationStatus.Unhandled;
            }
            else if(handleStatus == "" + (int)AlarmOperationStatus.All)
            {
                handleStatus = string.Empty;
            }

           

            // Dates use the same fixed 24-hour text layout as the export cells. PageIndex is
            // 1-based as passed in, and PageCount carries the page size.
            var alarmRequest = new GetAlarmResultListRequest
            {
                Cmd = "getAlarmResultList",
                DevIds = devIds,
                MainType = mainType,
                SubType = alarmType,
                AlarmLevel = alarmLevel,
                StartDate = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndDate = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                HandleStatus = handleStatus,
                PageIndex = pageIndex,
                PageCount = pageSize
            };

            CommonHelper.Info(string.Format("send request page {0}", alarmRequest.PageIndex));
            var jsonString = JsonConvert.SerializeObject(alarmRequest);
            var sendBytes = Encoding.UTF8.GetBytes(jsonString);
            // The request goes out as one complete text frame, because endOfMessage is true.
            await client.SendAsync(new ArraySegment<byte>(sendBytes), WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);
            // Replies are read through a 4096-byte buffer. The Count bytes of each read are
            // appended until EndOfMessage. A 10000-byte reply delivered in full reads is collected
            // as 4096, 4096 and 1808 bytes.
            var receiveBuffer = new byte[1024 * 4];
            var bytesRecv = new List<byte>();
            // The receive loop runs through Task.Run but is awaited before decoding. The byte list
            // is therefore complete, and no other code touches it in the meantime.
            await Task.Run(async () =>
            {
                WebSocketReceiveResult arraySegment = null;
                do
                {
                    arraySegment = await client.ReceiveAsync(
                        new ArraySegment<byte>(receiveBuffer), System.Threading.CancellationToken.None);
                    // Take(Count) copies only the bytes this read filled. The rest of the buffer
                    // still holds data from earlier reads.
                    bytesRecv.AddRange(receiveBuffer.Take(arraySegment.Count));
                } while (!arraySegment.EndOfMessage);
            });

            // Only decoding and parsing are inside the try. A parse error marks the page as
            // failed, so ExportPagedData requests the same page again.
            try
            {
                var content = Encoding.UTF8.GetString(bytesRecv.ToArray());

                // The reply is accepted when its text contains the command name anywhere. Any
                // other message read from the socket fails this page.
                if (content.Contains("getAlarmResultList"))
                {
                    var result = JsonHelper.DeserializeJsonToObject<GetAlarmResultListResultModel>(content);
                    // A reply without a Datas list counts as a successful, empty page.
                    if (result.Datas != null)
                    {
                        result.Datas.ForEach(d =>
                        {
                            // Records whose device DeviceManager does not know are skipped.
                            // Records the converter turns into null are skipped too.
                            var devInfo = DeviceManager.Instance.GetDevice(d.DevId);
                            if (devInfo == null)
                            {
                                return;
                            }
                            var alarmInfo = PeripheralAlarmHelper.ConvertJsonCommonToModel(d, devInfo);
                            if (alarmInfo != null)
                            {
                                alarms.Add(alarmInfo);
                            }
                        });
                        // First and Last are called only on a non-empty list, since both throw on
                        // an empty sequence.
                        if (result.Datas.Count > 0)
                        {
                            CommonHelper.LogDebug(string.Format("query page {0},{1} records,start time:{2},end time:{3}",pageIndex, result.Datas.Count, result.Datas.Last().AlarmTime, result.Datas.First().AlarmTime));
                        }
                    }
                }
                else
                {
                    // A reply that is not the expected answer returns false without throwing,
                    // which sends ExportPagedData into a retry.
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                CommonHelper.Info(string.Format("get page[{0}] failed,error message:{1}", pageIndex, ex.Message));
            }
            finally
            {
                // Records appended before an exception stay in alarms, so a retried page can add
                // them again. The Distinct step in ExportPagedData removes the copies that
                // PeripheralAlarmComparer treats as equal.
                receiveBuffer = null;
                bytesRecv.Clear();
                bytesRecv = null;
            }
            return ret;
        }

        /// <summary>
        /// Requests one page of a single module's alarms through getPeripheralAlarmList and hands
        /// the raw reply to LoadAlarmData. Unlike the all-modules path, the reply's command name is
        /// not checked. The page counts as failed only if LoadAlarmData throws.
        /// </summary>
        private static async Task<bool> GetSpecificActiveSafeAlarms(ClientWebSocket client, string devIds, DateTime startTime, DateTime endTime, int mainType, int alarmType, int alarmLevel, int pageIndex, int pageSize , List<PeripheralAlarmModel> alarms, string handleStatus)
        {
            // A null or empty handleStatus becomes "0". The All value gets no special mapping
            // here, unlike in GetAllActiveSafeAlarms.
            handleStatus = string.IsNullOrEmpty(handleStatus) ? "0" : handleStatus;
            var ret = true;
            // Field names differ from the all-modules request: StartTime, EndTime and Level take
            // the place of StartDate, EndDate and AlarmLevel.
            var dsm = new GetPeripheralAlarmRequestModel
            {
                Cmd = "getPeripheralAlarmList",
                DevIds = devIds,
                StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                Level = alarmLevel,
                MainType = mainType,
                SubType = alarmType,
                PageCount = pageSize,
                PageIndex = pageIndex,
                HandleStatus = handleStatus
            };

            var reqBuffer = JsonConvert.SerializeObject(dsm);
            var sendBytes = Encoding.UTF8.GetBytes(reqBuffer);

            await client.SendAsync(new ArraySegment<byte>(sendBytes), WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);
            var receiveBuffer = new byte[1024 * 4];
            var bytesRecv = new List<byte>();
            // Same framing loop as in GetAllActiveSafeAlarms, with 4096-byte reads appended until
            // EndOfMessage.
            await Task.Run(async () =>
            {
                WebSocketReceiveResult arraySegment = null;
                do
                {
                    arraySegment = await client.ReceiveAsync(
                        new ArraySegment<byte>(receiveBuffer), System.Threading.CancellationToken.None);
                    bytesRecv.AddRange(receiveBuffer.Take(arraySegment.Count));
                } while (!arraySegment.EndOfMessage);
            });

            try
            {
                var response = Encoding.UTF8.GetString(bytesRecv.ToArray());
                // Parsing runs on the thread pool but is awaited, so only one thread at a time
                // appends to alarms. An exception thrown inside surfaces at this await and is
                // caught below.
                await Task.Run(() =>
                {
                    LoadAlarmData(response, mainType, alarms);
                });
            }
            catch (Exception ex)
            {
                // A parsing failure returns false, so ExportPagedData retries this page.
                ret = false;
                CommonHelper.Info(string.Format("get page[{0}] failed,error message:{1}", pageIndex, ex.Message));
            }
            finally
            {
                receiveBuffer = null;
                bytesRecv.Clear();
                bytesRecv = null;
            }
            return ret;
        }

        /// <summary>
        /// Picks the reader for the module's reply format by mainType. Order matters: the explicit
        /// module checks run before IsActiveSafeAlarmType, and Key_word and SpeechRecognize are
        /// tested only after it. A mainType that nothing matches adds no records, and the page
        /// still counts as successful.
        /// </summary>
        private static void LoadAlarmData(string jsonData, int mainType, List<PeripheralAlarmModel> alarms)
        {
            if (mainType == (int)ModuleType.Adas)
            {
                GetAdasDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Dsm)
            {
                GetDsmDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.FaceRecognition)
            {
                GetFaceRecognitionDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.IllegalReporting)
            {
                GetIllegalReportingDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Bsd)
            {
                GetBsdDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Tpms)
            {
                GetTpmsDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Gnss)
            {
                GetGnssDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Monitor)
            {
                GetMonitorDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Jt808)
            {
                GetJt808Datas(jsonData, alarms);
            }
            else if (mainType==(int)ModuleType.FiercelyDrive)
            {
                GetFiercelyDriveDatas(jsonData,alarms);
            }
            else if (mainType==(int)ModuleType.WeightLimit)
            {
                GetWeightLimitDatas(jsonData, alarms);
            }
            else if (mainType==(int)ModuleType.HeightLimit)
            {
                GetHeightLimitDatas(jsonData, alarms);
            }
            else if (PeripheralAlarmHelper.IsActiveSafeAlarmType(mainType))
            {
                GetActiveSafeDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.Key_word)
            {
                GetKeywordDatas(jsonData, alarms);
            }
            else if (mainType == (int)ModuleType.SpeechRecognize)
            {
                GetKeywordDatas(jsonData, alarms);
            }
        }

        /// <summary>
        /// Every reader below follows the same steps. It deserializes the module's result model and
        /// acts only on Status 0, skips records without DevId or AlarmTime, looks up the device,
        /// converts the record and appends non-null results. A non-zero Status or a null record
        /// list adds nothing and does not throw, so the page is treated as successful. This reader
        /// handles MonitorRecords.
        /// </summary>
        private static void GetMonitorDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var monitorAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralMonitorAlarmResultModel>(jsonData);
            // If the deserializer returns null, reading Status throws. GetSpecificActiveSafeAlarms
            // catches that exception and the page is retried.
            if (monitorAlarms.Status == 0)
            {
                monitorAlarms.MonitorRecords?.ForEach(monitor =>
                {
                    // DevId and AlarmTime are both required. A record missing either is dropped
                    // before the device lookup.
                    if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                    // The lookup result is passed to the converter even when no device was found,
                    // unlike the all-modules path, which skips such records. Here only a null
                    // result from the converter filters a record out.
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToMonitorModel(monitor, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads GnssRecords and converts each one with ConvertJsonToGnssModel. The rows later use
        /// the GNSS layout.
        /// </summary>
        private static void GetGnssDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var gnssAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralGnssAlarmResultModel>(jsonData);
            if (gnssAlarms.Status == 0)
            {
                gnssAlarms.GnssRecords?.ForEach(gnss =>
                {
                    if (string.IsNullOrEmpty(gnss.DevId) || string.IsNullOrEmpty(gnss.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(gnss.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToGnssModel(gnss, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads TpmsRecords through the SuBiao result model. ConvertAlarmToDataTable has no Tpms
        /// branch.
        /// </summary>
        private static void GetTpmsDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var tpmsAlarms = JsonHelper.DeserializeJsonToObject<GetSuBiaoPeripheralTpmsAlarmResultModel>(jsonData);
            if (tpmsAlarms.Status == 0)
            {
                tpmsAlarms.TpmsRecords?.ForEach(tpms =>
                {
                    if (string.IsNullOrEmpty(tpms.DevId) || string.IsNullOrEmpty(tpms.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(tpms.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToSuBiaoTpmsModel(tpms, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads Jt808Records. ConvertAlarmToDataTable writes these records with the Bsd layout.
        /// </summary>
        private static void GetJt808Datas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var monitorAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralJt808AlarmResultModel>(jsonData);
            if (monitorAlarms.Status == 0)
            {
                monitorAlarms.Jt808Records?.ForEach(monitor =>
                {
                    if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToJt808Model(monitor, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads FiercelyDriveRecords. The threshold cells in the table come from the models
        /// converted here.
        /// </summary>
        private static void GetFiercelyDriveDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var monitorAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralFiercelyDriveAlarmResultModel>(jsonData);
            if (monitorAlarms.Status == 0)
            {
                monitorAlarms.FiercelyDriveRecords?.ForEach(fiercelyDrive =>
                {
                    if (string.IsNullOrEmpty(fiercelyDrive.DevId) || string.IsNullOrEmpty(fiercelyDrive.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(fiercelyDrive.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToFiercelyDriveModel(fiercelyDrive, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads the WeightLimts list of the weight limit result model. The load values in the
        /// table come from the converted models.
        /// </summary>
        private static void GetWeightLimitDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var monitorAlarms = JsonHelper.DeserializeJsonToObject<GetWeightLimitAlarmResultModel>(jsonData);
            if (monitorAlarms.Status == 0)
            {
                monitorAlarms.WeightLimts?.ForEach(monitor =>
                {
                    if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToWeightLimitModel(monitor, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads the HeightLimts list of the height limit result model. The height values in the
        /// table come from the converted models.
        /// </summary>
        private static void GetHeightLimitDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var monitorAlarms = JsonHelper.DeserializeJsonToObject<GetHeightLimitAlarmResultModel>(jsonData);
            if (monitorAlarms.Status == 0)
            {
                monitorAlarms.HeightLimts?.ForEach(monitor =>
                {
                    if (string.IsNullOrEmpty(monitor.DevId) || string.IsNullOrEmpty(monitor.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(monitor.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToHeightLimitModel(monitor, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reached for any mainType that IsActiveSafeAlarmType accepts and that no earlier branch
        /// of LoadAlarmData matched.
        /// </summary>
        private static void GetActiveSafeDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var asalarms = JsonHelper.DeserializeJsonToObject<GetPeripheralActiveSafeAlarmResultModel>(jsonData);
            if (asalarms.Status == 0)
            {
                asalarms.ActiveSafeRecords?.ForEach(activeSafe =>
                {
                    if (string.IsNullOrEmpty(activeSafe.DevId) || string.IsNullOrEmpty(activeSafe.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(activeSafe.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToActiveSafeModel(activeSafe, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Serves both Key_word and SpeechRecognize, whose replies share one result model.
        /// </summary>
        private static void GetKeywordDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var kwalarms = JsonHelper.DeserializeJsonToObject<GetKeywordAlarmResultModel>(jsonData);
            if (kwalarms.Status == 0)
            {
                kwalarms.KeywordAlarms?.ForEach(kw =>
                {
                    if (string.IsNullOrEmpty(kw.DevId) || string.IsNullOrEmpty(kw.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(kw.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToKeywordModel(kw, device);
                    if (alarmInfo != null)
                    {
                        // Replaces the converted AlarmType with the name KeywordLibManager returns
                        // for the record's raw alarm type. That name is what the table's type
                        // column shows.
                        alarmInfo.AlarmType = KeywordLibManager.Instance.GetAlarmName(kw.AlarmType);
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads IllegallyReportRecords. ConvertAlarmToDataTable writes the results with the common
        /// nine-column layout.
        /// </summary>
        private static void GetIllegalReportingDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var frAlarms = JsonHelper.DeserializeJsonToObject<GeReportIllegallyAlarmResultModel>(jsonData);
            if (frAlarms.Status == 0)
            {
                frAlarms.IllegallyReportRecords?.ForEach(fr =>
                {
                    if (string.IsNullOrEmpty(fr.DevId) || string.IsNullOrEmpty(fr.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(fr.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToIllegalReportingModel(fr, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads FaceRecognitionRecords. The converted MatchingRate is later formatted as a
        /// percentage.
        /// </summary>
        private static void GetFaceRecognitionDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var frAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralFaceRecognitionAlarmResultModel>(jsonData);
            if (frAlarms.Status == 0)
            {
                frAlarms.FaceRecognitionRecords?.ForEach(fr =>
                {
                    if (string.IsNullOrEmpty(fr.DevId) || string.IsNullOrEmpty(fr.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(fr.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToFrModel(fr, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads BsdRecords and converts each one with ConvertJsonToBsdModel.
        /// </summary>
        private static void GetBsdDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var bsdAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralBsdAlarmResultModel>(jsonData);
            if (bsdAlarms.Status == 0)
            {
                bsdAlarms.BsdRecords?.ForEach(bsd =>
                {
                    if (string.IsNullOrEmpty(bsd.DevId) || string.IsNullOrEmpty(bsd.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(bsd.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToBsdModel(bsd, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads DsmRecords. The fatigue level column filled from these models stays only for
        /// fatigue driving alarms.
        /// </summary>
        private static void GetDsmDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var dsmAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralDsmAlarmResultModel>(jsonData);
            if (dsmAlarms.Status == 0)
            {
                dsmAlarms.DsmRecords?.ForEach(dsm =>
                {
                    if (string.IsNullOrEmpty(dsm.DevId) || string.IsNullOrEmpty(dsm.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(dsm.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToDsmModel(dsm, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Reads AdasRecords. The front-vehicle and lane values filled from these models are
        /// trimmed later by alarmType.
        /// </summary>
        private static void GetAdasDatas(string jsonData, List<PeripheralAlarmModel> alarms)
        {
            var adasAlarms = JsonHelper.DeserializeJsonToObject<GetPeripheralAdasAlarmResultModel>(jsonData);
            if (adasAlarms.Status == 0)
            {
                adasAlarms.AdasRecords?.ForEach(adas =>
                {
                    if (string.IsNullOrEmpty(adas.DevId) || string.IsNullOrEmpty(adas.AlarmTime))
                    {
                        return;
                    }
                    var device = DeviceManager.Instance.GetDevice(adas.DevId);
                    var alarmInfo = PeripheralAlarmHelper.ConvertJsonToAdasModel(adas, device);
                    if (alarmInfo != null)
                    {
                        alarms.Add(alarmInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Sends the webLogin message and takes the first complete message read afterwards as the
        /// reply. Success means the reply's ErrorCode is 0. Text that is not valid JSON makes
        /// JsonConvert throw, and that exception leaves ExportPagedData.
        /// </summary>
        private static async Task<bool> Login(AppGlobalData app, ClientWebSocket client)
        {
            // The numeric identity values are sent as strings. UnSubscribeItem is always sent as
            // the fixed value shown.
            var loginMessage = new LoginRequestModel
            {
                Cmd = "webLogin",
                Account = app.Account,
                Aid = app.AId.ToString(),
                ClientId = app.UserId.ToString(),
                IsAdmin = app.IsAdmin.ToString(),
                UnSubscribeItem = 0x80000007
            };
            var reqBuffer = JsonConvert.SerializeObject(loginMessage);
            var sendBytes = Encoding.UTF8.GetBytes(reqBuffer);
            await client.SendAsync(new ArraySegment<byte>(sendBytes), WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);


            // Same 4096-byte framing loop as the page readers.
            var receiveBuffer = new byte[1024 * 4];
            var bytesRecv = new List<byte>();
            await Task.Run(async () =>
            {
                WebSocketReceiveResult arraySegment = null;
                do
                {
                    arraySegment = await client.ReceiveAsync(
                        new ArraySegment<byte>(receiveBuffer)
                        , System.Threading.CancellationToken.None);
                    bytesRecv.AddRange(receiveBuffer.Take(arraySegment.Count));
                } while (!arraySegment.EndOfMessage);
            });

            var loginRes = bytesRecv.ToArray();
            var resString = Encoding.UTF8.GetString(loginRes);
            var resModelJson = JsonConvert.DeserializeObject<LoginResponseModel>(resString);
            // Any non-zero ErrorCode counts as a rejected login, and ExportPagedData then returns
            // false.
            return resModelJson.ErrorCode == 0;
        }
    }
}
