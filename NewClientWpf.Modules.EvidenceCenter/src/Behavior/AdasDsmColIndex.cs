/*
 * Gives named integer positions to a fixed, ordered list of alarm record fields, such as alarm
 * type, speed, driver identity, health code and handling status.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.EvidenceCenter.Behavior
{
    public enum AdasDsmColIndex
    {
        /// <summary>
        /// Operate starts at 1 and each later member is one more than the one before it, so DevName
        /// is 2 and VehicleStatus is 45. No member is 0. Inserting a member shifts every value
        /// after it.
        /// </summary>
        Operate = 1,
        DevName, AlarmType, AlarmLevel, AlarmTime, FrontSpeed,
        FrontPassbyDistance, DeviateType, LaneMarkerType, LaneMarkerData, FatigueLevel, Speed,
        Altitude, MatchingRate, Name, IdentityId, Gender, OverspeedType, DevOverspeedLimit, RoadOverspeedLimit,
        TimeThreshold, Temperature, TemperatureThreshold, AlarmEngineSpeedThreshold, GravityAccelerateThreshold,
        AlarmSpeedThreshold, VehiWeight, VehiWeightLimit, VehiRoadWeightLimit, VehiHeight, VehicleHeightLimit,
        Keyword, SpeechRecognizeResult,
        ReportResult, HealthCodeColor, NucleicAcidResult, NucleicAcidPeriod, NucleicAcidTime, VaccinationStatus, LastVaccinationDate, HealthCodeGenerateTime, HealthCodeScanTime,
        Location, HandleStatus,
        VehicleStatus,

    }
}
