/*
 * Plain data classes that mirror JSON objects reported by a vehicle terminal, one class per data
 * group: OBD, terminal readings, extended attributes, GPS, vehicle performance, drive motor, fuel
 * cell, engine, location, extreme values, alarms, and battery voltage and temperature. Each class
 * stands alone and holds no logic, and Newtonsoft maps each property by the key in its
 * JsonProperty attribute. Readings are ints stored as sent, with no unit scaling. Multi-valued
 * items such as fault codes, cell voltages and probe temperatures each arrive as a single string.
 * An absent key leaves an int at 0 and a string at null.
 */
using Newtonsoft.Json;

namespace NewClientWpf.Model.JsonModel
{
    /// <summary>
    /// OBD数据
    /// </summary>
    public class TboxObdJsonModel
    {
        /// <summary>
        /// An int field such as this keeps 0 when its key is missing, so a missing value looks the
        /// same as a reported 0; a JSON null here makes Newtonsoft throw, because int is not
        /// nullable.
        /// </summary>
        [JsonProperty("DiagProtc")]
        public int DiagProtc { get; set; }
        /// <summary>
        /// The C# name differs in case from the key; Newtonsoft matches keys case-insensitively
        /// when reading, and writes the key exactly as it is given in the attribute.
        /// </summary>
        [JsonProperty("MILStatus")]
        public int MilStatus { get; set; }
        /// <summary>
        /// Status codes are kept as raw ints; this class gives them no meaning and does not check
        /// their range.
        /// </summary>
        [JsonProperty("SupptStatus")]
        public int SupptStatus { get; set; }
        /// <summary>
        /// Like SupptStatus, this is stored as sent with no decoding.
        /// </summary>
        [JsonProperty("ReadyStatus")]
        public int ReadyStatus { get; set; }
        /// <summary>
        /// Text identifiers stay null when their key is absent; no length or format check is made
        /// on them.
        /// </summary>
        [JsonProperty("VINCode")]
        public string VinCode { get; set; }
        /// <summary>
        /// Kept as text, so leading zeros or letters in the reported value are preserved.
        /// </summary>
        [JsonProperty("SoftIDNum")]
        public string SoftIdNum { get; set; }
        /// <summary>
        /// Stored as one string; any internal structure is left to whatever reads it.
        /// </summary>
        [JsonProperty("CVNCode")]
        public string CvnCode { get; set; }
        /// <summary>
        /// A single string, even if the device packs several values into it; no splitting happens
        /// here.
        /// </summary>
        [JsonProperty("IUPRValue")]
        public string IuprValue { get; set; }
        /// <summary>
        /// The count is separate from FaultInfoList, and nothing checks that the number of entries
        /// in that string equals this total, so a reader should not assume they agree.
        /// </summary>
        [JsonProperty("TotalFaults")]
        public int TotalFaults { get; set; }
        /// <summary>
        /// Null when the key is absent; an empty string passes through unchanged.
        /// </summary>
        [JsonProperty("FaultInfoList")]
        public string FaultInfoList { get; set; }
    }

    /// <summary>
    /// 终端数据
    /// </summary>
    public class TboxDataInfoJsonModel
    {
        /// <summary>
        /// Terminal readings held as whole numbers. Several keys here, such as Speed, TotalMile,
        /// PosStatus, Lon and Lat, also appear in other classes, but each class binds only its own
        /// JSON object.
        /// </summary>
        [JsonProperty("Speed")]
        public int Speed { get; set; }
        /// <summary>
        /// Units and scale are not applied in this class; the value is stored exactly as the
        /// integer received.
        /// </summary>
        [JsonProperty("AtmPressure")]
        public int AtmPressure { get; set; }
        /// <summary>
        /// Torque fields are plain ints; a negative value in the JSON is stored as it is, since int
        /// is signed.
        /// </summary>
        [JsonProperty("EngineOutTorque")]
        public int EngineOutTorque { get; set; }
        /// <summary>
        /// Also a signed int, so this figure keeps its sign exactly as reported.
        /// </summary>
        [JsonProperty("FrictionTorque")]
        public int FrictionTorque { get; set; }
        /// <summary>
        /// A JSON number beyond the int range makes deserialization fail rather than wrap.
        /// </summary>
        [JsonProperty("RotateSpeed")]
        public int RotateSpeed { get; set; }
        /// <summary>
        /// Integer only; the class keeps no fractional part for this value.
        /// </summary>
        [JsonProperty("FuelFlow")]
        public int FuelFlow { get; set; }
        /// <summary>
        /// Key casing differs between this key and SCRDownNoxValue ("NOx" against "Nox"); reading
        /// is case-insensitive, but writing emits each key exactly as it is spelled.
        /// </summary>
        [JsonProperty("SCRUpNOxValue")]
        public int SCRUpNOxValue { get; set; }
        /// <summary>
        /// Kept separately from the upstream value; this class computes no difference between the
        /// two.
        /// </summary>
        [JsonProperty("SCRDownNoxValue")]
        public int SCRDownNoxValue { get; set; }
        /// <summary>
        /// Stored as received, with no unit conversion.
        /// </summary>
        [JsonProperty("ReagentResid")]
        public int ReagentResid { get; set; }
        /// <summary>
        /// Raw int as received, with no unit attached here.
        /// </summary>
        [JsonProperty("AirIntake")]
        public int AirIntake { get; set; }
        /// <summary>
        /// Temperatures are signed ints, so readings below zero survive as negative values if they
        /// are sent that way.
        /// </summary>
        [JsonProperty("SCRInletTemp")]
        public int SCRInletTemp { get; set; }
        /// <summary>
        /// No relation to SCRInletTemp is enforced; each value is stored on its own.
        /// </summary>
        [JsonProperty("SCROutletTemp")]
        public int SCROutletTemp { get; set; }
        /// <summary>
        /// Stored as a signed int, so a negative reading is kept.
        /// </summary>
        [JsonProperty("DPFDiffPressure")]
        public int DPFDiffPressure { get; set; }
        /// <summary>
        /// The key is matched by its spelling as written, so renaming the property is harmless, but
        /// changing the key text breaks binding.
        /// </summary>
        [JsonProperty("CollantTemp")]
        public int CollantTemp { get; set; }
        /// <summary>
        /// The level is a raw integer; the class sets no range on it.
        /// </summary>
        [JsonProperty("TankLevel")]
        public int TankLevel { get; set; }
        /// <summary>
        /// Position status is a raw int code; this class does not use it to decide whether Lon and
        /// Lat are valid.
        /// </summary>
        [JsonProperty("PosStatus")]
        public int PosStatus { get; set; }
        /// <summary>
        /// Longitude and latitude are whole numbers with no scaling applied here; converting them
        /// to degrees needs the sender's scale factor, which this class does not hold.
        /// </summary>
        [JsonProperty("Lon")]
        public int Lon { get; set; }
        /// <summary>
        /// Paired with Lon. Both default to 0 when missing, and 0,0 is a real coordinate, so a
        /// missing position cannot be told apart from one at 0,0 by these fields alone.
        /// </summary>
        [JsonProperty("Lat")]
        public int Lat { get; set; }
        /// <summary>
        /// Int caps the accumulated value at Int32.MaxValue; a larger total in the JSON fails to
        /// deserialize.
        /// </summary>
        [JsonProperty("TotalMile")]
        public int TotalMile { get; set; }
    }

    /// <summary>
    /// 扩展属性
    /// </summary>
    public class TboxExtendInfoJsonModel
    {
        /// <summary>
        /// The type and model fields are int codes; this class maps no names to them.
        /// </summary>
        [JsonProperty("EngineType")]
        public int EngineType { get; set; }
        [JsonProperty("VehicleType")]
        public int VehicleType { get; set; }
        [JsonProperty("VehicleModel")]
        public int VehicleModel { get; set; }
        /// <summary>
        /// Version text is kept as a string, so formats with dots or letters pass through
        /// unchanged.
        /// </summary>
        [JsonProperty("TerminalSWVers")]
        public string TerminalSWVers { get; set; }
        /// <summary>
        /// Null if the key is absent; no format check is made.
        /// </summary>
        [JsonProperty("PartIDNum")]
        public string PartIDNum { get; set; }
    }
    /// <summary>
    /// GPS数据
    /// </summary>
    public class TboxSHLandmarkJsonModel
    {
        /// <summary>
        /// 补气模式
        /// </summary>
        [JsonProperty("EngTorqueMode")]
        public int EngTorqueMode { get; set; }
        /// <summary>
        ///电子油门踏板 
        /// </summary>
        [JsonProperty("AcceleratorPedal")]
        public int AcceleratorPedal { get; set; }
        /// <summary>
        /// 发动机累计耗油量（L）
        /// </summary>
        [JsonProperty("TotalUseFuel")]
        public int TotalUseFuel { get; set; }
        /// <summary>
        /// 尿素液位温度(℃)
        /// </summary>
        [JsonProperty("UreaTankTemp")]
        public int UreaTankTemp { get; set; }
        /// <summary>
        /// 尿素泵喷油量(ml)
        /// </summary>
        [JsonProperty("ActualUreaInjVol")]
        public int ActualUreaInjVol { get; set; }
        /// <summary>
        /// 累计尿素消耗总量(ml)
        /// </summary>
        [JsonProperty("TotalUseUrea")]
        public int TotalUseUrea { get; set; }
        /// <summary>
        /// 发送机尾气温度(℃)
        /// </summary>
        [JsonProperty("DPFExhaustTemp")]
        public int DPFExhaustTemp { get; set; }
    }
    /// <summary>
    /// 性能数据
    /// </summary>
    public class TboxVehicleDataJsonModel
    {
        /// <summary>
        /// 整车状态
        /// </summary>
        [JsonProperty("VehicleStatus")]
        public int VehicleStatus { get; set; }
        /// <summary>
        /// 充电状态
        /// </summary>
        [JsonProperty("ChargeStatus")]
        public int ChargeStatus { get; set; }
        /// <summary>
        /// 运行模式
        /// </summary>
        [JsonProperty("OperationMode")]
        public int OperationMode { get; set; }
        /// <summary>
        /// 车速
        /// </summary>
        [JsonProperty("Speed")]
        public int Speed { get; set; }
        /// <summary>
        /// 累计里程
        /// </summary>
        [JsonProperty("TotalMile")]
        public int TotalMile { get; set; }
        /// <summary>
        /// 总电压
        /// </summary>
        [JsonProperty("TotalVoltage")]
        public int TotalVoltage { get; set; }
        /// <summary>
        /// 总电流
        /// </summary>
        [JsonProperty("TotalCurrents")]
        public int TotalCurrents { get; set; }
        /// <summary>
        /// SOC
        /// </summary>
        [JsonProperty("SOC")]
        public int Soc { get; set; }
        /// <summary>
        /// DC-DC状态
        /// </summary>
        [JsonProperty("DCDCStatus")]
        public int DCDCStatus { get; set; }
        /// <summary>
        /// 挡位
        /// </summary>
        [JsonProperty("Gear")]
        public int Gear { get; set; }
        /// <summary>
        /// 绝缘电阻
        /// </summary>
        [JsonProperty("InsulResistance")]
        public int InsulResistance { get; set; }
        /// <summary>
        /// 加速踏板行程值
        /// </summary>
        [JsonProperty("APTValue")]
        public int APTValue { get; set; }
        /// <summary>
        /// 制动踏板状态
        /// </summary>
        [JsonProperty("BrakePedalStatus")]
        public int BrakePedalStatus { get; set; }
    }
    /// <summary>
    /// 驱动电机
    /// </summary>
    public class TboxDriveMotorJsonModel
    {
        /// <summary>
        /// 驱动电机序号
        /// </summary>
        [JsonProperty("SeriNum")]
        public int SeriNum { get; set; }
        /// <summary>
        /// 驱动电机状态
        /// </summary>
        [JsonProperty("Status")]
        public int Status { get; set; }
        /// <summary>
        /// 控制器当前温度(℃)
        /// </summary>
        [JsonProperty("CtrlTemp")]
        public int CtrlTemp { get; set; }
        /// <summary>
        /// 驱动电机当前工作转速
        /// </summary>
        [JsonProperty("Speed")]
        public int Speed { get; set; }
        /// <summary>
        /// 驱动电机当前转矩(Nm)
        /// </summary>
        [JsonProperty("Torque")]
        public int Torque { get; set; }
        /// <summary>
        /// 驱动电机当前温度(℃)
        /// </summary>
        [JsonProperty("Temperature")]
        public int Temperature { get; set; }
        /// <summary>
        /// 驱动电机控制器输入电压(V)
        /// </summary>
        [JsonProperty("InputVoltage")]
        public int InputVoltage { get; set; }
        /// <summary>
        /// 驱动电机控制器直流母线电流(A)
        /// </summary>
        [JsonProperty("DCBusCurrents")]
        public int DCBusCurrents { get; set; }
    }
    /// <summary>
    /// 燃料电池数据
    /// </summary>
    public class TboxFuelCelDataJsonModel
    {
        /// <summary>
        /// 燃料电池电压
        /// </summary>
        [JsonProperty("Voltage")]
        public int Voltage { get; set; }
        /// <summary>
        /// 燃料电池电流
        /// </summary>
        [JsonProperty("Currents")]
        public int Currents { get; set; }
        /// <summary>
        /// Numeric fuel-cell fields stay raw ints, with no unit or scale applied.
        /// </summary>
        [JsonProperty("UsedRate")]
        public int UsedRate { get; set; }
        /// <summary>
        /// The probe count is separate from TempProbesValue; nothing here checks that the string
        /// holds this many readings, so neither should be trusted alone.
        /// </summary>
        [JsonProperty("TempProbesCount")]
        public int TempProbesCount { get; set; }
        /// <summary>
        /// All probe readings arrive in one string; the separator and order are not defined by this
        /// class, so any split must match what the sender produces.
        /// </summary>
        [JsonProperty("TempProbesValue")]
        public string TempProbesValue { get; set; }
        /// <summary>
        /// 氢系统中最高温度值
        /// </summary>
        [JsonProperty("MaxTempInHS")]
        public int MaxTempInHS { get; set; }
        /// <summary>
        /// 最高温度探针代码
        /// </summary>
        [JsonProperty("MaxTempCode")]
        public int MaxTempCode { get; set; }
        /// <summary>
        /// 高浓度值
        /// </summary>
        [JsonProperty("MaxConcentra")]
        public int MaxConcentra { get; set; }
        /// <summary>
        /// 探针代码
        /// </summary>
        [JsonProperty("MaxConctCode")]
        public int MaxConctCode { get; set; }
        /// <summary>
        /// 氢气最高压力值 
        /// </summary>
        [JsonProperty("MaxPressure")]
        public int MaxPressure { get; set; }
        /// <summary>
        /// 探针编码用于记录氢气最高压力探针的代码
        /// </summary>
        [JsonProperty("MaxPressCode")]
        public int MaxPressCode { get; set; }
        /// <summary>
        /// 高压伏加状态
        /// </summary>
        [JsonProperty("HighPressDCStatus")]
        public int HighPressDCStatus { get; set; }

    }
    /// <summary>
    /// 发动机数据
    /// </summary>
    public class TboxEngineDataJsonModel
    {
        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("Status")]
        public int Status { get; set; }
        /// <summary>
        /// 发动机转速
        /// </summary>
        [JsonProperty("CkstSpeed")]
        public int CkstSpeed { get; set; }
        /// <summary>
        /// 发动机燃料消耗率
        /// </summary>
        [JsonProperty("FuelUsedRate")]
        public int FuelUsedRate { get; set; }
    }
    /// <summary>
    /// 位置数据
    /// </summary>
    public class TboxLocationDataJsonModel
    {
        /// <summary>
        /// 定位状态
        /// </summary>
        [JsonProperty("PosStatus")]
        public int PosStatus { get; set; }
        /// <summary>
        /// 经度
        /// </summary>
        [JsonProperty("Lon")]
        public int Lon { get; set; }
        /// <summary>
        /// 纬度
        /// </summary>
        [JsonProperty("Lat")]
        public int Lat { get; set; }
    }

    /// <summary>
    /// 极值数据
    /// </summary>
    public class TboxExtreValueDataJsonModel
    {
        /// <summary>
        /// 最高电压 电池子系统序号
        /// </summary>
        [JsonProperty("MaxVoltSSNum")]
        public int MaxVoltSSNum { get; set; }
        /// <summary>
        /// 最高电压 电池单体代码
        /// </summary>
        [JsonProperty("MaxVoltagCode")]
        public int MaxVoltagCode { get; set; }
        /// <summary>
        /// 最高电压 电池单体电压
        /// </summary>
        [JsonProperty("MaxVoltageValue")]
        public int MaxVoltageValue { get; set; }
        /// <summary>
        /// 最低电压 电池子系统序号
        /// </summary>
        [JsonProperty("MinVoltSSNum")]
        public int MinVoltSSNum { get; set; }
        /// <summary>
        /// 最低电压 电池单体代码
        /// </summary>
        [JsonProperty("MinVoltagCode")]
        public int MinVoltagCode { get; set; }
        /// <summary>
        /// 最低电压 电池单体电压
        /// </summary>
        [JsonProperty("MinVoltageValue")]
        public int MinVoltageValue { get; set; }
        /// <summary>
        /// 最高温度 电池子系统序号
        /// </summary>
        [JsonProperty("MaxTempSSNum")]
        public int MaxTempSSNum { get; set; }
        /// <summary>
        /// 最高温度 探针序号
        /// </summary>
        [JsonProperty("MaxTemperCode")]
        public int MaxTemperCode { get; set; }
        /// <summary>
        /// 最高温度 探针温度
        /// </summary>
        [JsonProperty("MaxTempValue")]
        public int MaxTempValue { get; set; }
        /// <summary>
        /// 最低温度 电池子系统序号
        /// </summary>
        [JsonProperty("MinTempSSNum")]
        public int MinTempSSNum { get; set; }
        /// <summary>
        /// 最低温度 探针序号
        /// </summary>
        [JsonProperty("MinTemperCode")]
        public int MinTemperCode { get; set; }
        /// <summary>
        /// 最低温度 探针温度
        /// </summary>
        [JsonProperty("MinTempValue")]
        public int MinTempValue { get; set; }
    }

    /// <summary>
    /// 报警数据
    /// </summary>
    public class TboxAlarmDataJsonModel
    {
        /// <summary>
        /// 最高报警等级
        /// </summary>
        [JsonProperty("MaxLevel")]
        public int MaxLevel { get; set; }
        /// <summary>
        /// 通用报警标志
        /// </summary>
        [JsonProperty("GeneralSign")]
        public int GeneralSign { get; set; }
        /// <summary>
        /// 可充电储能装置故障总数
        /// </summary>
        [JsonProperty("RESDFailNum")]
        public int RESDFailNum { get; set; }
        /// <summary>
        /// 可充电储能装置故障代码列表
        /// </summary>
        [JsonProperty("RESDFailCodeList")]
        public string RESDFailCodeList { get; set; }
        /// <summary>
        /// 驱动电机故障总数
        /// </summary>
        [JsonProperty("DMFailNum")]
        public int DMFailNum { get; set; }
        /// <summary>
        /// 驱动电机故障代码列表
        /// </summary>
        [JsonProperty("DMFailCodeList")]
        public string DMFailCodeList { get; set; }
        /// <summary>
        /// 发动机故障总数
        /// </summary>
        [JsonProperty("EngineFailNum")]
        public int EngineFailNum { get; set; }
        /// <summary>
        /// 发动机故障代码列表
        /// </summary>
        [JsonProperty("EngineFailCodeList")]
        public string EngineFailCodeList { get; set; }
        /// <summary>
        /// 其他故障总数
        /// </summary>
        [JsonProperty("OtherFailNum")]
        public int OtherFailNum { get; set; }
        /// <summary>
        /// 其他故障代码列表
        /// </summary>
        [JsonProperty("OtherFailCodeList")]
        public string OtherFailCodeList { get; set; }
    }

    /// <summary>
    /// 可充电储能装置电压数据
    /// </summary>
    public class TboxRESDSSInfoJsonModel
    {
        /// <summary>
        /// 可充电储能子系统号
        /// </summary>
        [JsonProperty("SeriNum")]
        public int SeriNum { get; set; }
        /// <summary>
        /// 可充电储能装置电压
        /// </summary>
        [JsonProperty("RESDVoltage")]
        public int RESDVoltage { get; set; }
        /// <summary>
        /// 可充电储能装置电流
        /// </summary>
        [JsonProperty("RESDCurrents")]
        public int RESDCurrents { get; set; }
        /// <summary>
        /// 单体电池总数
        /// </summary>
        [JsonProperty("TotalNum")]
        public int TotalNum { get; set; }
        /// <summary>
        /// 本帧起始电池序号
        /// </summary>
        [JsonProperty("StartSeriNum")]
        public int StartSeriNum { get; set; }
        /// <summary>
        /// 本帧单体电池总数n
        /// </summary>
        [JsonProperty("TotalNumOfFrame")]
        public int TotalNumOfFrame { get; set; }
        /// <summary>
        /// 电池电压值（多个）
        /// </summary>
        [JsonProperty("CellVoltages")]
        public string CellVoltages { get; set; }
    }

    /// <summary>
    /// 可充电储能装置温度数据
    /// </summary>
    public class TboxRESDSSTempsJsonModel
    {
        /// <summary>
        /// 可充电储能子系统号
        /// </summary>
        [JsonProperty("SeriNum")]
        public int SeriNum { get; set; }
        /// <summary>
        /// 可充电储能温度探针个数
        /// </summary>
        [JsonProperty("ProbesNum")]
        public int ProbesNum { get; set; }
        /// <summary>
        /// 各温度探针检测到的温度值（多个）
        /// </summary>
        [JsonProperty("ProbesTemps")]
        public string ProbesTemps { get; set; }
    }
}
