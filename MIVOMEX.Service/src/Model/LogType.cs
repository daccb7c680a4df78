namespace MIVOMEX.Service.Model
{
    /// <summary>
    /// User log sub types (UserLogJsonModel.SubType).
    /// </summary>
    public enum LogType
    {
        WriteParam = 23
    }
}
