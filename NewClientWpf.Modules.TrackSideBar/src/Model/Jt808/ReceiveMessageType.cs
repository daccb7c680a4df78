using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.TrackSideBar.Model.Jt808
{
    /// <summary>
    /// Status of an area request's reply: 0 success, or the V3 business codes for an area id or
    /// name that already exists.
    /// </summary>
    public enum ReceiveMessageType
    {
        Success = 0,
        Exist = ConstDef.AREA_ID_ALREADY_EXISTS,
        ExistName = ConstDef.AREA_NAME_ALREADY_EXISTS
    }
}
