namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Area alarm kinds of a fence (MarkerModel.TabType), 1 to 5, as MapOBNETRA_AlarmTypeAreaDes names them:
    /// dangerous area, restricted area, speed limits 40, 60 and 80.
    /// </summary>
    public enum MapOBNETRAAlarm_Type_e
    {
        MapOBNETRAAlarm_Extjam = 1,
        MapOBNETRAAlarm_Intrusion = 2,
        MapOBNETRAAlarm_Illegalparking = 3,
        MapOBNETRAAlarm_Snlljud = 4,
        MapOBNETRAAlarm_Litter = 5
    }
}
