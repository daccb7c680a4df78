/*
 * Message type codes carried in NetMessage.MsgType, grouped by hundreds: the 1000s for map
 * embedding, layout and session, the 1100s for vehicles, the 1200s for tracks, the 1300s for
 * markers and the 1400s for the remaining embeds. The receive loop in TcpServerHelper compares an
 * incoming MsgType with EmbedMap to tie the socket to the message's Token. InitSession sends
 * EmbedMap, and NotifyClientEmbed answers with EmbedMapAck.
 */
namespace NetworkCommonLib
{
    /// <summary>
    /// The values are const, so every assembly compiled against them holds its own copy of each
    /// number; a changed number takes effect in that assembly only after it is rebuilt.
    /// </summary>
    public class CommandType
    {
        /// <summary>
        /// EmbedMap is the only code the receive loop acts on itself: it registers the sending
        /// socket under the message Token before the registered callback runs.
        /// </summary>
        public const int EmbedMap = 1000;
        public const int ResizeMap = 1001;
        public const int InitUserMapSetting = 1002;
        public const int SwitchMapType = 1003;
        public const int LoadOnlineVehicles = 1004;
        public const int EmbedMapAck = 1005;
        public const int CloseClient = 1006;
        public const int SaveUserMapSetting = 1007;
        public const int AreaVehicleQuery = 1008;
        public const int NotifyServerLoadOnlineVehiclesCompleted = 1009;
        public const int NotifyServerVehicleAddr = 1010;
        public const int ShowToolBar = 1011;
        public const int AreaCurrentVehicleQuery = 1012;
        public const int SetCurrentVisibleDataIndex = 1013;
        public const int GetVehicleDetailAddr = 1014;
        public const int FullScreenOrExitFullScreen = 1015;
        public const int EscExitFullScreen = 1016;
        public const int ChangeToolBar = 1017;

        public const int InsertVehicle = 1100;
        public const int UpdateVehicle = 1101;
        public const int DeleteVehicle = 1102;
        public const int SetCurrentVehicle = 1103;
        public const int UpdateVehicleIcon = 1104;
        public const int InsertVehicles = 1105;
        public const int UpdateVehicles = 1106;
        public const int InsertVehicleAck = 1107;
        public const int DeleteVehicleAck = 1108;
        public const int InsertVehiclesCompleted = 1109;
        public const int UpdateVehiclesCompleted = 1110;

        public const int AddMapTrack = 1200;
        public const int SetMapTrackColor = 1201;
        public const int AddTrackPoint = 1202;
        public const int UpdateTrackPoint = 1203;
        public const int DrawTrack = 1204;
        public const int DelTrack = 1205;
        public const int SelectTrack = 1206;
        public const int BeginPlay = 1207;
        public const int DrawTrackCompleted = 1208;
        public const int DrawAlarmTrack = 1209;

        public const int InsertMarker = 1300;
        public const int RemoveMarkerFromMap = 1301;
        public const int SelectMarker = 1302;
        public const int AddMarker = 1303;
        public const int UpdateMarker = 1304;
        public const int SaveMarker = 1305;
        public const int DeleteMarker = 1306;
        public const int NotifyAddMarkerSuccess = 1307;
        public const int StopBlockMapCallback = 1308;

        public const int EmbedMange = 1400;
        public const int EmbedReport = 1401;
    }
}
